using System.Data;
using oSo.Common;

namespace oSo.DAL
{
    /// <summary>
    /// Base of data-access classes whose commands all run on one named connection string of the
    /// config file.
    /// </summary>
    public class SimpleDAL
    {
        private readonly string connectConfigName;

        public SimpleDAL(string connectConfigName)
        {
            this.connectConfigName = connectConfigName;
        }

        public SimpleCommand StoredProcedure(string procedureName)
        {
            return SimpleSql.StoredProcedure(procedureName, connectConfigName);
        }

        public SimpleCommand Query(string sql)
        {
            return new SimpleCommand(ConnectionSettings.FromConfig(connectConfigName), sql, CommandType.Text);
        }
    }
}
