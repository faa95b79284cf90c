using System.Configuration;
using System.Data.Common;
using oSo.Validation;

namespace oSo.Common
{
    /// <summary>
    /// The connection string and the provider factory that a command connects with.
    /// </summary>
    public class ConnectionSettings
    {
        private readonly string connectionString;

        public ConnectionSettings(ConnectionStringSettings settings)
        {
            Factory = ConnectionValidator.Validate(settings);
            connectionString = settings.ConnectionString;
        }

        public DbProviderFactory Factory { get; private set; }

        /// <summary>
        /// The named entry of the config file's connectionStrings, or the first one when no name
        /// is given.
        /// </summary>
        public static ConnectionSettings FromConfig(string name)
        {
            var entries = ConfigurationManager.ConnectionStrings;
            if (name == null)
            {
                return new ConnectionSettings(entries.Count > 0 ? entries[0] : null);
            }
            return new ConnectionSettings(entries[name]);
        }

        public DbConnection CreateConnection()
        {
            var connection = Factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }
    }
}
