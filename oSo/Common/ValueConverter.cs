using System;

namespace oSo.Common
{
    /// <summary>
    /// Converts the values that the provider returns to the types that callers ask for.
    /// </summary>
    public static class ValueConverter
    {
        /// <summary>
        /// Null and DBNull give the default of T.
        /// </summary>
        public static T To<T>(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            return (T)ChangeType(value, typeof(T));
        }

        public static object ChangeType(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target);
        }
    }
}
