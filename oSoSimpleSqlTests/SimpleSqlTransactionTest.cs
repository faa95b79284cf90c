/*
 * Checks commit and rollback of two inserts through pInsertEmployee, using both TransactionScope
 * from System.Transactions and SimpleSql's own SimpleTransaction. Each test counts Employee rows
 * before and after with CountEmployees, so it relies on the difference and not on any fixed number
 * of rows. The TransactionScope tests rely on the commands joining the ambient transaction with no
 * extra call. With SimpleTransaction, each command must be handed tx.Transaction through
 * WithTransaction.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Transactions;
using oSo;
using oSo.Exceptions;

namespace oSoSimpleSqlTests
{
    [TestClass]
    public class SimpleSqlTransactionTest
    {
        public SimpleSqlTransactionTest()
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
        [ExpectedException(typeof(SimpleSqlException))]
        public void TestStoredProcRollBackScopeTransaction()
        {
            // The count is taken before the scope opens, so the count after rollback can be
            // compared against it.
            int employeeCount = CountEmployees();
            try
            {
                using (TransactionScope tx = new TransactionScope())
                {
                    SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "RollBack")
                        .AddParameter("@EmployeeLastName", "Candidate")
                        .AddParameter("@EmployeeAddress", "1 Rollback Lane")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90245")
                        .Execute();

                    // This is thrown before tx.Complete could ever be reached, so disposing the
                    // scope as the exception leaves the using block rolls the insert back.
                    throw new SimpleSqlException("Throwing an error in a transaction");
                }
            }
            catch (Exception ex)
            {
                // Rethrowing as SimpleSqlException is what satisfies ExpectedException; the
                // original is kept as the inner exception. A failed insert is not the expected one.
                Assert.AreEqual("Throwing an error in a transaction", ex.Message);
                // This runs after the scope has been disposed, so it sees the final committed
                // state, and an equal count shows the insert was undone.
                Assert.AreEqual(employeeCount, CountEmployees());
                throw new SimpleSqlException("Transaction Save was rolled back", ex);
            }
        }

        [TestMethod]
        public void TestStoredSProcSuccessScopeTransaction()
        {
            int employeeCount = CountEmployees();
            try
            {
                using (TransactionScope tx = new TransactionScope())
                {
                    SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "RollBack")
                        .AddParameter("@EmployeeLastName", "Candidate")
                        .AddParameter("@EmployeeAddress", "1 Rollback Lane")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90245")
                        .Execute();

                    SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "Thrown")
                        .AddParameter("@EmployeeLastName", "Out")
                        .AddParameter("@EmployeeAddress", "2 Left Back Way")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90047")
                        .Execute();

                    // Complete must come after both inserts and before the scope is disposed.
                    // Without it, disposal would roll back both rows and the +2 check below would
                    // fail.
                    tx.Complete();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Transaction Save was rolled back " + ex.InnerException.Message, ex);
            }
            // An exception that the catch above only logs still fails the test here, because a
            // rolled-back scope leaves the count unchanged.
            Assert.AreEqual(employeeCount + 2, CountEmployees());
        }

        [TestMethod]
        public void TestStoredProcSimpleSqlRollbackTransaction()
        {
            int employeeCount = CountEmployees();
            // The transaction is disposed at the end of the using block, after the finally below
            // has already rolled it back.
            using (SimpleTransaction tx = SimpleSql.CreateTransaction())
            {
                try
                {
                    // Both inserts pass tx.Transaction, so they run in the same transaction that
                    // the finally block rolls back. The rowsAffected values are never checked.
                    var rowsAffected = SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "RollBack")
                        .AddParameter("@EmployeeLastName", "Candidate")
                        .AddParameter("@EmployeeAddress", "1 Rollback Lane")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90245")
                        .WithTransaction(tx.Transaction)
                        .Execute();
                    rowsAffected = SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "Thrown")
                        .AddParameter("@EmployeeLastName", "Out")
                        .AddParameter("@EmployeeAddress", "2 Left Back Way")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90047")
                        .WithTransaction(tx.Transaction)
                        .Execute();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // Rethrowing keeps the original stack, so a failed insert fails the test, and
                    // the finally block still rolls back as the exception unwinds.
                    throw;
                }
                finally
                {
                    // This runs whether or not both inserts succeeded, so this test never commits
                    // anything.
                    tx.Rollback();
                }
            }
            // Counting happens outside the transaction, after the using block, and matches the
            // starting count only if neither insert persisted.
            Assert.AreEqual(employeeCount, CountEmployees());
        }


        [TestMethod]
        public void TestStoredProcSimpleSqlSuccessTransaction()
        {
            int employeeCount = CountEmployees();
            using (SimpleTransaction tx = SimpleSql.CreateTransaction())
            {
                try
                {

                    int rowsAffected = SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "RollBack")
                        .AddParameter("@EmployeeLastName", "Candidate")
                        .AddParameter("@EmployeeAddress", "1 Rollback Lane")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90245")
                        .WithTransaction(tx.Transaction)
                        .Execute();

                    rowsAffected = SimpleSql.StoredProcedure("pInsertEmployee")
                        .AddParameter("@EmployeeFirstName", "Thrown")
                        .AddParameter("@EmployeeLastName", "Out")
                        .AddParameter("@EmployeeAddress", "2 Left Back Way")
                        .AddParameter("@EmployeeCity", "Los Angeles")
                        .AddParameter("@EmployeeState", "CA")
                        .AddParameter("@EmployeeZip", "90047")
                        .WithTransaction(tx.Transaction)
                        .Execute();

                    // Commit is the last step in the try, so it happens only when both inserts
                    // have succeeded.
                    tx.Commit();
                }
                catch (Exception ex)
                {
                    // On failure both inserts are undone and the exception is only logged, so the
                    // test then fails at the count check rather than on the exception itself.
                    tx.Rollback();
                    Console.WriteLine(ex.Message);
                }
            }
            Assert.AreEqual(employeeCount + 2, CountEmployees());
        }

        private static int CountEmployees()
        {
            // COUNT(*) returns a single value, read back as an int through ExecuteScalar<int>.
            // This query is built without WithTransaction.
            return SimpleSql.Query("SELECT COUNT(*) FROM Employee").ExecuteScalar<int>();
        }
    }
}
