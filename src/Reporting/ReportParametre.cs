/*
 * A plain parameter bag for a report: an ID, a label pair, a date, a Du to Au range, and three
 * numbered decimal slots and three numbered text slots with no fixed meaning here.
 */
using System;

namespace ZentaLor.Data.Models.Reporting
{
    public class ReportParametre
    {
        public int ID { get; set; }
        public string Intitule { get; set; }
        public string IntituleAr { get; set; }
        public DateTime Date { get; set; }
        public DateTime Du { get; set; }
        public DateTime Au { get; set; }

        public decimal Montant_01 { get; set; }
        public decimal Montant_02 { get; set; }
        public decimal Montant_03 { get; set; }

        public string Text_01 { get; set; }
        public string Text_02 { get; set; }
        public string Text_03 { get; set; }
    }
}
