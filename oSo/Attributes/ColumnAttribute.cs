using System;
using System.Reflection;

namespace oSo.Attributes
{
    /// <summary>
    /// Links a property to a column, or a parameter, of a different name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public ColumnAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The column name of the property: its ColumnAttribute's name, else its own name.
        /// </summary>
        internal static string NameOf(PropertyInfo property)
        {
            var column = (ColumnAttribute)GetCustomAttribute(property, typeof(ColumnAttribute));
            return column != null ? column.Name : property.Name;
        }
    }
}
