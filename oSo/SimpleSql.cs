using System.Configuration;
using System.Data;
using oSo.Common;

namespace oSo
{
    /// <summary>
    /// Where every command starts. Without a connection name the first connection string of the
    /// config file is used.
    /// </summary>
    public static class SimpleSql
    {
        public static SimpleCommand StoredProcedure(string procedureName)
        {
            return StoredProcedure(procedureName, null);
        }

        /// <summary>
        /// Runs on the config file's connection string of that name.
        /// </summary>
        public static SimpleCommand StoredProcedure(string procedureName, string connectionName)
        {
            return new SimpleCommand(ConnectionSettings.FromConfig(connectionName), procedureName, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Runs on the given connection string, with the provider registered under that invariant
        /// name.
        /// </summary>
        public static SimpleCommand StoredProcedure(string procedureName, string connectionString, string providerName)
        {
            var settings = new ConnectionSettings(new ConnectionStringSettings("", connectionString, providerName));
            return new SimpleCommand(settings, procedureName, CommandType.StoredProcedure);
        }

        public static SimpleCommand Query(string sql)
        {
            return new SimpleCommand(ConnectionSettings.FromConfig(null), sql, CommandType.Text);
        }

        /// <summary>
        /// A transaction on the first connection string of the config file.
        /// </summary>
        public static SimpleTransaction CreateTransaction()
        {
            return new SimpleTransaction(ConnectionSettings.FromConfig(null).CreateConnection());
        }
    }
}
