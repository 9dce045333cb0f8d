using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZentaLor.Data.Core;

namespace ZentaLor.Data.Schema
{
    /// <summary>
    /// The parameterised insert, update and delete of a type, one statement a table.
    /// </summary>
    public class RowCommand
    {
        private readonly List<TableMap> _tables;

        public RowCommand(List<TableMap> tables)
        {
            _tables = tables;
            Columns = tables.SelectMany(t => t.Columns.Concat(new[] { t.Key })).Distinct()
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every column of the type by name, whatever its case.
        /// </summary>
        public IDictionary<string, PropertyInfo> Columns { get; }

        public void Insert(UnitOfWork uow, BaseEntity entity)
        {
            foreach (var table in _tables)
            {
                var columns = table.KeyGenerated ? table.Columns : new[] { table.Key }.Concat(table.Columns).ToList();
                var sql = "INSERT INTO " + TableMap.Quote(table.Name) + " (" + string.Join(", ", columns.Select(c => TableMap.Quote(c.Name)))
                    + ") VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
                var values = columns.Select(c => c.GetValue(entity)).ToArray();
                if (table.KeyGenerated)
                    table.Key.SetValue(entity, uow.ExecuteScalar<int>(sql + " RETURNING " + TableMap.Quote(table.Key.Name), values));
                else
                    uow.ExecuteScalar<object>(sql, values);
            }
        }

        public void Update(UnitOfWork uow, BaseEntity entity)
        {
            foreach (var table in _tables)
            {
                var sql = "UPDATE " + TableMap.Quote(table.Name) + " SET " + string.Join(", ", table.Columns.Select((c, i) => TableMap.Quote(c.Name) + " = @p" + i))
                    + " WHERE " + TableMap.Quote(table.Key.Name) + " = @p" + table.Columns.Count;
                uow.ExecuteScalar<object>(sql, table.Columns.Concat(new[] { table.Key }).Select(c => c.GetValue(entity)).ToArray());
            }
        }

        public void Delete(UnitOfWork uow, BaseEntity entity)
        {
            foreach (var table in Enumerable.Reverse(_tables))
                uow.ExecuteScalar<object>("DELETE FROM " + TableMap.Quote(table.Name) + " WHERE " + TableMap.Quote(table.Key.Name) + " = @p0", table.Key.GetValue(entity));
        }
    }
}
