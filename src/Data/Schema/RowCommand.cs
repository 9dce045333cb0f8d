/*
 * Turns a type's table maps into parameterised SQL once, then runs that SQL for each entity,
 * reading property values through reflection. Inserts run in table order and deletes run in
 * reverse. An Entity's Info row is therefore written first and removed last, and the ID returned
 * by the first insert is on the entity before the second insert reads it.
 */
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
        private readonly List<Statement> _inserts = new List<Statement>();
        private readonly List<Statement> _updates = new List<Statement>();
        private readonly List<Statement> _deletes = new List<Statement>();

        public RowCommand(List<TableMap> tables)
        {
            // Distinct merges the ID key that an Entity's two maps share. Names are matched
            // without regard to case because Quote lowercases them, so the reader reports tierid
            // for TierID. Two properties that differ only in case make ToDictionary throw.
            Columns = tables.SelectMany(t => t.Columns.Concat(new[] { t.Key })).Distinct()
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            foreach (var table in tables)
            {
                var name = TableMap.Quote(table.Name);
                var key = TableMap.Quote(table.Key.Name);
                // A generated key is left out of the insert and read back through RETURNING;
                // otherwise the key goes first, as @p0.
                var inserted = table.KeyGenerated ? table.Columns : new[] { table.Key }.Concat(table.Columns).ToList();
                _inserts.Add(new Statement("INSERT INTO " + name + " (" + string.Join(", ", inserted.Select(c => TableMap.Quote(c.Name)))
                    + ") VALUES (" + string.Join(", ", inserted.Select((c, i) => "@p" + i)) + ")" + (table.KeyGenerated ? " RETURNING " + key : ""),
                    inserted, table.KeyGenerated ? table.Key : null));
                // The columns take @p0 to @p(n-1) and the key takes @pn, matching the order of the
                // parameter list: with three columns the clause is WHERE key = @p3.
                _updates.Add(new Statement("UPDATE " + name + " SET " + string.Join(", ", table.Columns.Select((c, i) => TableMap.Quote(c.Name) + " = @p" + i))
                    + " WHERE " + key + " = @p" + table.Columns.Count, table.Columns.Concat(new[] { table.Key }), null));
                _deletes.Insert(0, new Statement("DELETE FROM " + name + " WHERE " + key + " = @p0", new[] { table.Key }, null));
            }
        }

        /// <summary>
        /// Every column of the type by name, whatever its case.
        /// </summary>
        public IDictionary<string, PropertyInfo> Columns { get; }

        public void Insert(UnitOfWork uow, BaseEntity entity)
        {
            Run(uow, _inserts, entity);
        }

        public void Update(UnitOfWork uow, BaseEntity entity)
        {
            Run(uow, _updates, entity);
        }

        public void Delete(UnitOfWork uow, BaseEntity entity)
        {
            Run(uow, _deletes, entity);
        }

        /// <summary>
        /// Runs each statement with the entity's values; a generated key is read back into it.
        /// </summary>
        private static void Run(UnitOfWork uow, List<Statement> statements, BaseEntity entity)
        {
            foreach (var statement in statements)
            {
                // Values are read when each statement runs, not when it is built, so a later
                // statement sees a key set by an earlier one. Each statement commits by itself, so
                // an exception stops the loop with the earlier statements already done.
                var values = statement.Parameters.Select(p => p.GetValue(entity)).ToArray();
                if (statement.GeneratedKey != null)
                    statement.GeneratedKey.SetValue(entity, uow.ExecuteScalar<int>(statement.Sql, values));
                else
                    uow.ExecuteScalar<object>(statement.Sql, values);
            }
        }

        private class Statement
        {
            public Statement(string sql, IEnumerable<PropertyInfo> parameters, PropertyInfo generatedKey)
            {
                Sql = sql;
                Parameters = parameters.ToList();
                GeneratedKey = generatedKey;
            }

            public string Sql { get; }
            public List<PropertyInfo> Parameters { get; }
            public PropertyInfo GeneratedKey { get; }
        }
    }
}
