/*
 * Runs single-row fetches against the Employee table through the SimpleSql fluent builder,
 * covering a stored procedure and inline SQL, each with and without a Map delegate. Each chain
 * first builds the command from a procedure name or SQL text, then adds any parameters and the
 * optional mapping, and ends in Fetch<Person>, which runs it. All four tests depend on the
 * database holding employee 1 with the last name Goodwrench.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSo;

namespace oSoSimpleSqlTests
{
    [TestClass]
    public class SimpleSQLFetchTests
    {
        public SimpleSQLFetchTests()
        {
        }

        private TestContext testContextInstance;
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        [TestMethod]
        public void TestSimpleSqlStoredProcMapFetch()
        {
            // The Map lambda reads columns by name from the reader, so the procedure's result set
            // must contain the three Employee columns named here. A misspelled or missing column
            // name fails only at run time, inside the reader indexer, not at compile time.
            Person p = SimpleSql.StoredProcedure("pGetEmployee")
                .AddParameter("@EmployeeID", 1)
                .Map(reader => new Person
                {
                    FirstName = reader["EmployeeFirstName"].ToString(),
                    LastName = reader["EmployeeLastName"].ToString(),
                    Address = reader["EmployeeAddress"].ToString()
                })
                .Fetch<Person>();
            Assert.IsNotNull(p);
            Assert.AreEqual("Goodwrench", p.LastName);
            Console.WriteLine(p);
        }

        [TestMethod]
        public void TestSimpleSqlInlineQueryMapFetch()
        {
            Person p = SimpleSql.Query("Select EmployeeFirstName, " +
                                       "EmployeeLastName, " +
                                       "EmployeeAddress " +
                                       "From Employee " +
                                       "Where EmployeeID = 1")
                .Map(reader => new Person
                {
                    FirstName = reader["EmployeeFirstName"].ToString(),
                    LastName = reader["EmployeeLastName"].ToString(),
                    Address = reader["EmployeeAddress"].ToString()
                })
                .Fetch<Person>();
            Assert.IsNotNull(p);
            Assert.AreEqual("Goodwrench", p.LastName);
            Console.WriteLine(p);
        }

        [TestMethod]
        public void TestSimpleSqlStoredProcNoMapFetch()
        {
            // No Map is given, so the assertion below checks that Fetch<Person> by itself produces
            // a Person whose LastName is filled. This call passes the parameter name without the
            // '@' prefix that the mapped test uses.
            Person p = SimpleSql.StoredProcedure("pGetEmployee")
                .AddParameter("EmployeeID", 1)
                .Fetch<Person>();
            Assert.IsNotNull(p);
            Assert.AreEqual("Goodwrench", p.LastName);
            Console.WriteLine(p);
        }

        [TestMethod]
        public void TestSimpleSqlInlineQueryNoMapFetch()
        {
            // The select list here also includes EmployeeCity, which the mapped inline test leaves
            // out. The query stays limited to employee 1, so the Goodwrench check still applies.
            Person p = SimpleSql.Query("Select EmployeeFirstName, " +
                                       "EmployeeLastName, " +
                                       "EmployeeAddress, " +
                                       "EmployeeCity " +
                                       "From Employee " +
                                       "Where EmployeeID = 1")
                .Fetch<Person>();
            Assert.IsNotNull(p);
            Assert.AreEqual("Goodwrench", p.LastName);
            Console.WriteLine(p);
        }
    }
}
