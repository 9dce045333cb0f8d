/*
 * Reads a type's public properties into the table maps from which RowCommand and TableSchema build
 * their SQL, and maps property types to PostgreSQL types. For an Entity the Info map comes first,
 * an order that RowCommand relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;

namespace ZentaLor.Data.Schema
{
    /// <summary>
    /// One table of a type: its name, its key and its other columns, read from the attributes.
    /// An Entity is kept in two tables, &lt;Type&gt;Info (the Entity columns, generated ID) and
    /// &lt;Type&gt; (its own columns, same ID); any other type in one table.
    /// </summary>
    public class TableMap
    {
        private TableMap(string name, PropertyInfo key, bool keyGenerated, List<PropertyInfo> columns)
        {
            Name = name;
            Key = key;
            KeyGenerated = keyGenerated;
            Columns = columns;
        }

        public string Name { get; }
        public PropertyInfo Key { get; }
        public bool KeyGenerated { get; }
        public List<PropertyInfo> Columns { get; }

        public static List<TableMap> For(Type type)
        {
            var columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(IsColumn).ToList();
            if (typeof(Entity).IsAssignableFrom(type))
            {
                // Taken from Entity so that both maps hold the same key object, which RowCommand's
                // Distinct then merges. ID itself is kept out of both column lists.
                var id = typeof(Entity).GetProperty(nameof(Entity.ID));
                return new List<TableMap>
                {
                    new TableMap(type.Name + "Info", id, true, columns.Where(p => p.DeclaringType == typeof(Entity) && p.Name != id.Name).ToList()),
                    new TableMap(type.Name, id, false, columns.Where(p => p.DeclaringType != typeof(Entity)).ToList())
                };
            }
            // Throws InvalidOperationException when no column has PrimaryKey. A key of a type
            // SqlType does not map, such as long, is not a column, so if it is the only key this
            // fails the same way. With several keys, the first one GetProperties returns is taken.
            var key = columns.First(p => p.IsDefined(typeof(PrimaryKey)));
            return new List<TableMap> { new TableMap(type.Name, key, key.GetCustomAttribute<PrimaryKey>().AutoGenerate, columns.Where(p => p != key).ToList()) };
        }

        public static string Quote(string name)
        {
            // TierInfo becomes "tierinfo". Unquoted names in hand-written SQL fold to the same
            // lowercase in PostgreSQL.
            return "\"" + name.ToLowerInvariant() + "\"";
        }

        private static bool IsColumn(PropertyInfo p)
        {
            // A read-only property such as DisplayName is skipped. So is any type for which
            // SqlType returns null, such as int?, long, double or an enum, and no warning is
            // given.
            return p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                && !p.IsDefined(typeof(NotMappedAttribute)) && SqlType(p) != null;
        }

        internal static string SqlType(PropertyInfo p)
        {
            var type = p.PropertyType;
            if (type == typeof(string))
            {
                var max = p.GetCustomAttribute<MaxLengthAttribute>();
                return max == null ? "text" : "varchar(" + max.Length + ")";
            }
            if (type == typeof(decimal))
            {
                var format = p.GetCustomAttribute<DecimalFormat>();
                // IntegerDigits 10 and Scale 2 give numeric(12,2).
                return format == null ? "numeric" : "numeric(" + (format.IntegerDigits + format.Scale) + "," + format.Scale + ")";
            }
            if (type == typeof(byte) || type == typeof(short))
                return "smallint";
            if (type == typeof(int))
                return "integer";
            if (type == typeof(bool))
                return "boolean";
            if (type == typeof(DateTime))
                return "timestamp";
            return null;
        }
    }
}
