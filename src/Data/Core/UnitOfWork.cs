using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using Npgsql;

namespace ZentaLor.Data.Core
{
    /// <summary>
    /// A connection to the database named "Default" in the program's config file. Each statement
    /// commits by itself; values are bound as @p0, @p1 ...
    /// </summary>
    public class UnitOfWork : IDisposable
    {
        private readonly NpgsqlConnection _connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Default"].ConnectionString);

        public void Open()
        {
            _connection.Open();
        }

        /// <summary>
        /// Runs the query and fills one T a row through its setters, by column name; each is then
        /// unchanged, after its AfterLoad.
        /// </summary>
        public List<T> Query<T>(string sql, params object[] values) where T : BaseEntity, new()
        {
            var columns = TablesMetaInfoRepository.Default.Prepare(typeof(T), this).Command.Columns;
            var list = new List<T>();
            using (var command = CreateCommand(sql, values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var entity = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (!reader.IsDBNull(i) && columns.TryGetValue(reader.GetName(i), out var property))
                            property.SetValue(entity, Convert.ChangeType(reader.GetValue(i), property.PropertyType, CultureInfo.InvariantCulture));
                    }
                    list.Add(entity);
                }
            }
            foreach (var entity in list)
                entity.Loaded(this);
            return list;
        }

        public T ExecuteScalar<T>(string sql, params object[] values)
        {
            using (var command = CreateCommand(sql, values))
            {
                var value = command.ExecuteScalar();
                if (value == null || value is DBNull)
                    return default(T);
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        private NpgsqlCommand CreateCommand(string sql, object[] values)
        {
            var command = new NpgsqlCommand(sql, _connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return command;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
