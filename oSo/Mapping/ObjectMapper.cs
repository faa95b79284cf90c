using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using oSo.Attributes;
using oSo.Common;
using oSo.Reflection;

namespace oSo.Mapping
{
    /// <summary>
    /// Maps rows to new objects of T when no Map was given: a property takes the column named by
    /// its ColumnAttribute, else the column of its own name, ignoring case. DBNull leaves it unset.
    /// </summary>
    public class ObjectMapper<T>
    {
        private readonly InstanceCreateHandler createInstance = DynamicMethodCompiler.CreateInstance<T>();
        private readonly List<Tuple<int, Type, SetHandler>> columns = new List<Tuple<int, Type, SetHandler>>();

        /// <summary>
        /// Matches the properties to the reader's columns once, for all of its rows.
        /// </summary>
        public ObjectMapper(DbDataReader reader)
        {
            var ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = reader.FieldCount - 1; i >= 0; i--)
            {
                ordinals[reader.GetName(i)] = i;
            }
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                int ordinal;
                if (property.CanWrite && ordinals.TryGetValue(ColumnAttribute.NameOf(property), out ordinal))
                {
                    columns.Add(Tuple.Create(ordinal, property.PropertyType, DynamicMethodCompiler.CreateSetPropertyHandler<T>(property)));
                }
            }
        }

        public T Map(DbDataReader reader)
        {
            var item = createInstance();
            foreach (var column in columns)
            {
                var value = reader.GetValue(column.Item1);
                if (value != DBNull.Value)
                {
                    column.Item3(item, ValueConverter.ChangeType(value, column.Item2));
                }
            }
            return (T)item;
        }
    }
}
