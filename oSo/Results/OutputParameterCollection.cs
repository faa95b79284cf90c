using System.Collections.Generic;
using System.Linq;
using oSo.Common;

namespace oSo.Results
{
    /// <summary>
    /// The output parameters of a command by name, in the order they were added.
    /// </summary>
    public class OutputParameterCollection : List<KeyValuePair<string, OutputParameter>>
    {
        public OutputParameter GetValue(int index)
        {
            return this[index].Value;
        }

        public OutputParameter GetValue(string name)
        {
            return this.First(parameter => parameter.Key == name).Value;
        }
    }

    /// <summary>
    /// The value of one output parameter as the command left it.
    /// </summary>
    public class OutputParameter
    {
        private readonly object value;

        internal OutputParameter(object value)
        {
            this.value = value;
        }

        public T Fetch<T>()
        {
            return ValueConverter.To<T>(value);
        }
    }
}
