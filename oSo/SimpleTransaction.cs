using System;
using System.Data.Common;

namespace oSo
{
    /// <summary>
    /// A transaction begun on a connection of its own, which stays open until Dispose. Commands
    /// join it through WithTransaction(Transaction).
    /// </summary>
    public class SimpleTransaction : IDisposable
    {
        private readonly DbConnection connection;

        internal SimpleTransaction(DbConnection connection)
        {
            this.connection = connection;
            connection.Open();
            Transaction = connection.BeginTransaction();
        }

        public DbTransaction Transaction { get; private set; }

        public void Commit()
        {
            Transaction.Commit();
        }

        public void Rollback()
        {
            Transaction.Rollback();
        }

        public void Dispose()
        {
            Transaction.Dispose();
            connection.Dispose();
        }
    }
}
