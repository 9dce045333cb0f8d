/*
 * Registers Paie's row command and schema under its name in a static constructor. Prepare runs
 * that constructor before it reads the entry, so registration always comes before the first Save
 * or Query.
 */
using System;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data.Models.JournalModel
{
    /// <summary>
    /// Pay record of a journal entry, saved and deleted with it.
    /// </summary>
    public class Paie : Entity
    {
        static Paie()
        {
            TablesMetaInfoRepository.Default[nameof(Paie)].Command = DbFactory.Default.CreateRowCommand<Paie>();
            TablesMetaInfoRepository.Default[nameof(Paie)].Schema = DbFactory.Default.CreateSchema<Paie>();
        }

        private int _journalID = -1;
        private int _tierID = -1;
        private DateTime _dateOperation = DateTime.Now;

        [Indexed]
        public int JournalID { get { return _journalID; } set { if (_journalID == value) return; SetPropertyValue(nameof(JournalID), ref _journalID, value); } }
        public int TierID { get { return _tierID; } set { if (_tierID == value) return; SetPropertyValue(nameof(TierID), ref _tierID, value); } }
        public DateTime DateOperation { get { return _dateOperation; } set { if (_dateOperation == value) return; SetPropertyValue(nameof(DateOperation), ref _dateOperation, value); } }
    }
}
