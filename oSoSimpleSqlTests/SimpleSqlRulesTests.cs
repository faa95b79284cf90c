/*
 * Each test runs a plain query through SimpleSql.Query on the config file's first connection
 * string. Only the first test needs Employee rows; the second selects constants only.
 */
using System.Data.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSo;
using oSo.Exceptions;
using oSoSimpleSqlTests.Model;

namespace oSoSimpleSqlTests
{
    /// <summary>
    /// The rules that the fetches rest on: automatic mapping, an empty result and provider failures.
    /// </summary>
    [TestClass]
    public class SimpleSqlRulesTests
    {
        [TestMethod]
        public void TestFetchWithoutRowGivesNull()
        {
            // Id -1 is expected to match no row, so FirstOrDefault gives null.
            Person p = SimpleSql.Query("Select * From Employee Where EmployeeID = @EmployeeID")
                .AddParameter("@EmployeeID", -1)
                .Fetch<Person>();
            Assert.IsNull(p);
        }

        [TestMethod]
        public void TestAutomaticMappingIgnoresCaseConvertsAndSkipsNull()
        {
            // The string '12' is converted to the property's type, the NULL column leaves
            // CategoryID at 0, and the column names differ from the property names only in case.
            var stats = SimpleSql.Query("Select '12' As numberofvideossaved, Null As CategoryID, 'cats' As SEARCHPHRASE")
                .Fetch<SearchStats>();
            Assert.AreEqual(12, stats.NumberOfVideosSaved);
            Assert.AreEqual(0, stats.CategoryID);
            Assert.AreEqual("cats", stats.SearchPhrase);
        }

        [TestMethod]
        public void TestProviderFailureIsSimpleSqlException()
        {
            // The missing table makes the provider throw inside Run, which wraps the error.
            var ex = Assert.ThrowsException<SimpleSqlException>(() => SimpleSql.Query("Select * From NoSuchTable").FetchAll<Person>());
            Assert.IsInstanceOfType(ex.InnerException, typeof(DbException));
        }
    }
}
