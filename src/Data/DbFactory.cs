/*
 * Builds a type's row command and its table schema from the same TableMap.For layout, so the two
 * agree on tables and columns. Save only forwards to the entity.
 */
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data
{
    public class DbFactory
    {
        public static DbFactory Default { get; } = new DbFactory();

        public RowCommand CreateRowCommand<T>() where T : BaseEntity
        {
            return new RowCommand(TableMap.For(typeof(T)));
        }

        public TableSchema CreateSchema<T>() where T : BaseEntity
        {
            return new TableSchema(TableMap.For(typeof(T)));
        }

        public void Save(UnitOfWork uow, BaseEntity entity)
        {
            entity.Save(uow);
        }
    }
}
