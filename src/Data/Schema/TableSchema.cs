/*
 * Builds a type's CREATE TABLE and CREATE INDEX statements once from its table maps, then runs
 * them in order, each table before its indexes. Prepare calls Create the first time the type is
 * prepared in the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ZentaLor.Data.Core;

namespace ZentaLor.Data.Schema
{
    public interface ITableSchema
    {
        void Create(UnitOfWork uow);
    }

    /// <summary>
    /// The tables of a type and their indexes, created when they do not exist.
    /// </summary>
    public class TableSchema : ITableSchema
    {
        private readonly List<string> _statements = new List<string>();

        public TableSchema(List<TableMap> tables)
        {
            foreach (var table in tables)
            {
                // A generated key becomes serial. The key of an Entity's own table is a plain
                // integer that takes the ID from the Info table.
                var key = TableMap.Quote(table.Key.Name) + (table.KeyGenerated ? " serial" : " integer") + " PRIMARY KEY";
                // IF NOT EXISTS keeps an existing table as it is, so a property added later gets
                // no column from here.
                _statements.Add("CREATE TABLE IF NOT EXISTS " + TableMap.Quote(table.Name) + " (" + string.Join(", ", new[] { key }.Concat(table.Columns.Select(Column))) + ")");
                foreach (var column in table.Columns.Where(c => c.IsDefined(typeof(Indexed))))
                {
                    // JournalID on Paie gives the index "ix_paie_journalid".
                    var index = TableMap.Quote("IX_" + table.Name + "_" + column.Name);
                    _statements.Add("CREATE " + (column.GetCustomAttribute<Indexed>().Unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + index
                        + " ON " + TableMap.Quote(table.Name) + " (" + TableMap.Quote(column.Name) + ")");
                }
            }
        }

        public void Create(UnitOfWork uow)
        {
            foreach (var statement in _statements)
                uow.ExecuteScalar<object>(statement);
        }

        private static string Column(PropertyInfo p)
        {
            var sql = TableMap.Quote(p.Name) + " " + TableMap.SqlType(p);
            if (p.IsDefined(typeof(RequiredAttribute)))
                sql += " NOT NULL";
            // A current-date default takes precedence over any DefaultValue.
            if (p.IsDefined(typeof(DefaultValueCurrentDate)))
                return sql + " DEFAULT CURRENT_TIMESTAMP";
            var value = p.GetCustomAttribute<DefaultValueAttribute>()?.Value;
            if (value == null)
                return sql;
            // The invariant culture writes 1.5 rather than 1,5. For a bool, 1 or True becomes true
            // and any other value becomes false: DefaultValue(true) gives "True", and so DEFAULT
            // true.
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (p.PropertyType == typeof(bool))
                text = text == "1" || text == bool.TrueString ? "true" : "false";
            return sql + " DEFAULT " + text;
        }
    }
}
