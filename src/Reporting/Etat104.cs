/*
 * A plain per-tier summary row with no logic. It holds identification and contact fields, a
 * document count, overall totals, and HT and TVA amounts each split three ways by the _TNU, _TR
 * and _TN suffixes.
 */
using System.Data.SqlClient;

namespace ZentaLor.Data.Models.Reporting
{
    public class Etat104
    {
        public int TierID { get; set; }
        public int NbreDocuments  { get; set; }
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

        public decimal MontantTotal { get; set; }

        /// <summary>
        /// These split fields sit alongside MontantHT and MontantTVA; nothing here sums them or
        /// checks that they agree.
        /// </summary>
        public decimal MontantHT_TNU { get; set; }
        public decimal MontantHT_TR { get; set; }
        public decimal MontantHT_TN { get; set; }
        public decimal MontantTVA { get; set; }
        public decimal MontantHT { get; set; }
        public decimal MontantTimbre { get; set; }

        public decimal MontantTVA_TNU { get; set; }
        public decimal MontantTVA_TR { get; set; }
        public decimal MontantTVA_TN { get; set; }
    }
}
