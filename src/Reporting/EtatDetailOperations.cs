/*
 * A plain row type with no logic for one document of a tier. It holds the tier's identity and
 * contact fields, then the document's code, date, TypeDocument byte, and its total, HT, TVA, TTC
 * and MontantTimbre amounts, none of which is derived here.
 */
using System;
using System.Data.SqlClient;

namespace ZentaLor.Data.Models.Reporting
{
    public class EtatDetailOperations
    {
        public int TierID { get; set; }
        public string RaisonSociale { get; set; }
        public string RaisonSocialeAr { get; set; }

        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string NomAr { get; set; }
        public string PrenomAr { get; set; }

        public string RC { get; set; }
        public string NumArticle { get; set; }
        public string NIS { get; set; }
        public string NIF { get; set; }

        public string Adresse { get; set; }
        public string Tel { get; set; }
        public string Mobile { get; set; }


        public string CodeDocument { get; set; }
        public DateTime DateDocument { get; set; }
        public byte TypeDocument { get; set; }

        public decimal MontantTotal { get; set; }

        public decimal MontantHT { get; set; }
        public decimal MontantTVA { get; set; }
        public decimal MontantTTC { get; set; }
        public decimal MontantTimbre { get; set; }
    }
}
