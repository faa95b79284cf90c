/*
 * Fetches employee 1 with inline SQL, first with the ID written as a literal and then with both
 * the ID and the last name bound as typed parameters. Both tests pass the private GetPerson method
 * as the Map delegate, so the column-to-property mapping lives in one place.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSo;
using System.Data.Common;
using System.Data;

namespace oSoSimpleSqlTests
{
    [TestClass]
    public class SimpleSqlInlineQueryTests
    {
        public SimpleSqlInlineQueryTests()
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
        public void TestSimpleSqlInlineQueryMapFetchNoParameters()
        {
            Person p = SimpleSql.Query("Select EmployeeFirstName, " +
                                       "EmployeeLastName, " +
                                       "EmployeeAddress " +
                                       "From Employee " +
                                       "Where EmployeeID = 1")
                .Map(GetPerson)
                .Fetch<Person>();

            Assert.IsNotNull(p);
            Assert.AreEqual("Goodwrench", p.LastName);
            Console.WriteLine(p);
        }

        [TestMethod]
        public void TestSimpleSqlInlineQueryMapFetchUsingParameters()
        {
            // Each @name in the SQL text has a matching AddParameter call. The ID is bound as
            // DbType.Int32 and the last name as DbType.String with size 50, and a row must satisfy
            // both conditions for the non-null check to hold.
            Person p = SimpleSql.Query("Select EmployeeFirstName, " +
                                      "EmployeeLastName, " +
                                      "EmployeeAddress " +
                                      "From Employee " +
                                      "Where EmployeeID = @EmployeeID " +
                                      "AND EmployeeLastName = @TheLastName")
                .AddParameter("@EmployeeID", 1, DbType.Int32)
                .AddParameter("@TheLastName", "Goodwrench", DbType.String, 50)
                .Map(GetPerson)
                .Fetch<Person>();

            Assert.IsNotNull(p);
            Assert.AreEqual("Goodwrench", p.LastName);
            Console.WriteLine(p);
        }

        /// <summary>
        /// Has the same shape as the lambdas passed to Map in the other tests: it takes the reader
        /// and reads the three Employee columns by name, turning each into a string with ToString.
        /// </summary>
        private Person GetPerson(DbDataReader reader)
        {
            return new Person
            {
                FirstName = reader["EmployeeFirstName"].ToString(),
                LastName = reader["EmployeeLastName"].ToString(),
                Address = reader["EmployeeAddress"].ToString()
            };
        }
    }
}
