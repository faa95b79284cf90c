using System;
using System.Configuration;
using System.Data.Common;
using oSo.Exceptions;

namespace oSo.Validation
{
    /// <summary>
    /// Checks a connection entry before any command is set up on it.
    /// </summary>
    public static class ConnectionValidator
    {
        public const string SetupError = "An error occured setting up the connection with supplied connection string";

        /// <summary>
        /// Fails with SimpleSqlException when there is no entry or its provider is not registered,
        /// and otherwise gives the provider's factory.
        /// </summary>
        public static DbProviderFactory Validate(ConnectionStringSettings settings)
        {
            if (settings == null)
            {
                throw new SimpleSqlException(SetupError);
            }
            try
            {
                return DbProviderFactories.GetFactory(settings.ProviderName);
            }
            catch (ArgumentException ex)
            {
                throw new SimpleSqlException(SetupError, ex);
            }
        }
    }
}
