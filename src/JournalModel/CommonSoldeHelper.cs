using ZentaLor.Data.Models.JournalModel;

namespace ZentaLor.Data.Models.TiersModel
{
    public static class CommonSoldeHelper
    {
        /// <summary>
        /// What an entry adds to its tier's balance.
        /// </summary>
        public static decimal ToSolde(Journal j)
        {
            return j.Vente + j.Reglement + j.Service - j.Achat - j.Versement - j.Charge;
        }
    }
}
