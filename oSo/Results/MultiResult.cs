using System.Collections.Generic;
using System.Linq;

namespace oSo.Results
{
    /// <summary>
    /// The mapped rows of each result set that FetchMultiple read, indexed in the order of the Map
    /// calls.
    /// </summary>
    public class MultiResult
    {
        private readonly List<List<object>> results;

        internal MultiResult(List<List<object>> results)
        {
            this.results = results;
        }

        /// <summary>
        /// The first row of the result set, or null when it has none.
        /// </summary>
        public T Fetch<T>(int index)
        {
            return (T)results[index].FirstOrDefault();
        }

        public List<T> FetchAll<T>(int index)
        {
            return results[index].Cast<T>().ToList();
        }
    }
}
