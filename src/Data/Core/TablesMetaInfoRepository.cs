using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data.Core
{
    public class TableMetaInfo
    {
        public RowCommand Command { get; set; }
        public ITableSchema Schema { get; set; }
        internal bool Created { get; set; }
    }

    /// <summary>
    /// Row command and schema of each type by its name, filled by the types' static constructors.
    /// </summary>
    public class TablesMetaInfoRepository
    {
        private readonly ConcurrentDictionary<string, TableMetaInfo> _infos = new ConcurrentDictionary<string, TableMetaInfo>();

        public static TablesMetaInfoRepository Default { get; } = new TablesMetaInfoRepository();

        public TableMetaInfo this[string name] => _infos.GetOrAdd(name, _ => new TableMetaInfo());

        /// <summary>
        /// What the type registered, its tables created the first time in this process.
        /// </summary>
        internal TableMetaInfo Prepare(Type type, UnitOfWork uow)
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            var info = this[type.Name];
            lock (info)
            {
                if (!info.Created)
                {
                    info.Schema.Create(uow);
                    info.Created = true;
                }
            }
            return info;
        }
    }

    public static class EntityHelper
    {
        public static void Save(BaseEntity entity, UnitOfWork uow)
        {
            entity.Save(uow);
        }
    }
}
