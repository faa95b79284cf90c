/*
 * Inserts one employee through the pInsertEmployee procedure and another through an inline INSERT,
 * each via Execute, and checks that exactly one row was affected. Neither test removes its row, so
 * every run grows the Employee table.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSo;
using oSo.Exceptions;

namespace oSoSimpleSqlTests
{
    [TestClass]
    public class SimpleSqlExecuteTests
    {
        public SimpleSqlExecuteTests()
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

        /// <summary>
        /// Only SimpleSqlException is caught and logged; the row count checked after it fails the
        /// test when the insert did not run, and any other exception type fails it too.
        /// </summary>
        [TestMethod]
        public void TestSimpleSQLStoredProcExecute()
        {
            int rowsAffected = 0;
            try
            {
                // Six parameters are added, one for each inserted column, and Execute's result is
                // the value the assertion compares with 1.
                rowsAffected = SimpleSql.StoredProcedure("pInsertEmployee")
                    .AddParameter("@EmployeeFirstName", "Nick")
                    .AddParameter("@EmployeeLastName", "Wilson")
                    .AddParameter("@EmployeeAddress", "893 Wilson Lane")
                    .AddParameter("@EmployeeCity", "Los Angeles")
                    .AddParameter("@EmployeeState", "CA")
                    .AddParameter("@EmployeeZip", "90035")
                    .Execute();
                Console.WriteLine("Execute Method was successful");
            }
            catch (SimpleSqlException sse)
            {
                Console.WriteLine("Exception: {0}", sse.Message);
            }
            Assert.AreEqual(1, rowsAffected);
        }

        [TestMethod]
        public void TestSimpleSQLInlineQueryExecute()
        {
            // The count starts at 0, so if the catch below swallows a SimpleSqlException, the
            // assertion sees 0 and the test fails instead of passing silently.
            int rowsAffected = 0;
            try
            {
                // The column values are literals inside the SQL text, so no AddParameter calls are
                // needed, and Execute's return value is taken as the affected-row count.
                rowsAffected = SimpleSql.Query(@"INSERT INTO dbo.Employee
                            (EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity, EmployeeState, EmployeeZip)
                            VALUES('Michael','Knight','1 Cool KitCar','Hollywood','CA','90201')")
                    .Execute();
                Console.WriteLine("Execute Method was successful");
            }
            catch (SimpleSqlException sse)
            {
                Console.WriteLine("Exception: {0}", sse.Message);
            }
            Assert.AreEqual(1, rowsAffected);
        }
    }
}
