using System.ComponentModel;
using ZentaLor.Data.Core;

namespace ZentaLor.Data
{
    public enum EntityStat
    {
        Unchanged,
        New,
        Modified,
        Deleted
    }

    /// <summary>
    /// Row object of the data layer: tracks its state (new, modified, deleted, unchanged), raises
    /// PropertyChanged, and saves itself through the row command registered for its type.
    /// </summary>
    public abstract class BaseEntity : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public EntityStat Stat { get; private set; } = EntityStat.New;

        /// <summary>
        /// Stores the value and reports the change without comparing; the setters that need it compare first.
        /// </summary>
        protected void SetPropertyValue<T>(string propertyName, ref T field, T value)
        {
            field = value;
            if (Stat == EntityStat.Unchanged)
                Stat = EntityStat.Modified;
            AlertChanges(propertyName);
        }

        protected void AlertChanges(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void MarkAsDelete()
        {
            Stat = EntityStat.Deleted;
        }

        public void AcceptChanges()
        {
            Stat = EntityStat.Unchanged;
            ChangesAccepted();
        }

        protected virtual void ChangesAccepted() { }

        protected virtual void AfterLoad(UnitOfWork uow) { }

        protected virtual void BeforeSave(UnitOfWork uow) { }

        protected virtual void AfterSave(UnitOfWork uow) { }

        internal void Loaded(UnitOfWork uow)
        {
            AfterLoad(uow);
            Stat = EntityStat.Unchanged;
        }

        /// <summary>
        /// Writes the row as its state asks; AfterSave still sees the state before the save.
        /// </summary>
        public void Save(UnitOfWork uow)
        {
            var info = TablesMetaInfoRepository.Default.Prepare(GetType(), uow);
            BeforeSave(uow);
            switch (Stat)
            {
                case EntityStat.New:
                    info.Command.Insert(uow, this); break;
                case EntityStat.Modified:
                    info.Command.Update(uow, this); break;
                case EntityStat.Deleted:
                    info.Command.Delete(uow, this); break;
            }
            AfterSave(uow);
            if (Stat != EntityStat.Deleted)
                AcceptChanges();
        }
    }
}
