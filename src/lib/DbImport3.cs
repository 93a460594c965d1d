using System.Data.SqlClient;
using System.Threading;

namespace lib
{
    /// <summary>
    /// The nine feeds share one DbImport3 and each opens and closes conn on its own worker
    /// thread, so conn hands every thread its own SqlConnection.
    /// </summary>
    class DbImport3
    {
        private static DbImport3 instance = null;
        private static readonly object instanceLock = new object();
        private ThreadLocal<SqlConnection> connections;

        public DbImport3(DbConfig config)
        {
            connections = new ThreadLocal<SqlConnection>(() => new SqlConnection(config.ConnectionString));
        }

        public static DbImport3 getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new DbImport3(DbConfig.getInstance());
                }
                return instance;
            }
        }

        public SqlConnection conn
        {
            get
            {
                return connections.Value;
            }
        }
    }
}
