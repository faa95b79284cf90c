/*
 * Fetches every employee through the pGetAllEmployees procedure into a DataSet, then checks and
 * prints its first table.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSo;
using System.Data.Common;
using System.Data;

namespace oSoSimpleSqlTests
{
    [TestClass]
    public class SimpleSqlDataSetTests
    {
        public SimpleSqlDataSetTests()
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
        public void TestSimpleSqlDataSet()
        {
            var ds = SimpleSql.StoredProcedure("pGetAllEmployees")
                .Map(reader => new Person
                {
                    FirstName = reader["EmployeeFirstName"].ToString(),
                    LastName = reader["EmployeeLastName"].ToString(),
                    Address = reader["EmployeeAddress"].ToString()
                })
                .FetchDataSet();

            Assert.IsNotNull(ds);
            // Depends on the procedure returning the Goodwrench employee as its first row and on
            // the column being named EmployeeLastName.
            Assert.AreEqual("Goodwrench", ds.Tables[0].Rows[0]["EmployeeLastName"]);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Prints the first three columns of each row, one per line. A result with fewer
                // than three columns would make the DataRow indexer throw.
                for (int i = 0; i < 3; i++)
                {
                    Console.Write(dr[i].ToString());
                    Console.WriteLine("");
                }
            }
        }
    }
}
