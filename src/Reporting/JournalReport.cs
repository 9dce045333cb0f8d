/*
 * Flat record for journal listings with no behaviour. It mirrors Journal's amounts, codes and IDs
 * and adds resolved display text such as the type abbreviation, payment mode, cash box and agent.
 */
using System;

namespace ZentaLor.Data.Models.Reporting
{
    public class JournalReport
    {
        public int ID { set; get; }
        public int DocumentID { set; get; }
        public Byte TypeDocument { set; get; } 
        public string AbreviationTypeDocument { set; get; }
        public int TierID { set; get; }
        public Byte RaisonSociale { set; get; }
        public Byte RaisonSocialeAr { set; get; } 
        public string CodeOperation { set; get; }
        public DateTime DateOperation { set; get; }
        public decimal Vente { set; get; } = 0;
        public decimal Versement { set; get; } = 0;
        public decimal Achat { set; get; } = 0;
        public decimal Reglement { set; get; } = 0;
        public decimal Charge { set; get; } = 0;
        public decimal Service { set; get; } = 0;
        /// <summary>
        /// AncienSolde and NouveauSolde are not computed here; both read 0 until the filler sets
        /// them.
        /// </summary>
        public decimal AncienSolde { set; get; } = 0;
        public decimal NouveauSolde { set; get; } = 0;
        public decimal RemiseGlobale { set; get; } = 0;
        public int ModePaiementID { set; get; }
        public string ModePaiement { set; get; }
        public string ModePaiementAr { set; get; }
        public int CaisseID { set; get; }
        public string Caisse { set; get; }
        public string CaisseAr { set; get; }
        public string Agent { set; get; }
        public string Observation { set; get; }
        
    }
}
