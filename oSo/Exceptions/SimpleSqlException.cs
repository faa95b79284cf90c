using System;

namespace oSo.Exceptions
{
    /// <summary>
    /// Raised for every failure in setting up or running a command; the provider's own exception,
    /// where there is one, is the InnerException.
    /// </summary>
    public class SimpleSqlException : Exception
    {
        public SimpleSqlException(string message)
            : base(message)
        {
        }

        public SimpleSqlException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
