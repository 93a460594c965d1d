/*
 * Gives the program one shared connection string, read from Linkage_data.ini in the working
 * directory on the first getInstance call. Later edits to the ini file do not reach it, because
 * the instance keeps what it read.
 */
using BelriVio;

namespace lib
{
    /// <summary>
    /// Holds the SQL Server connection string, read once from [Database] ConnectionString.
    /// </summary>
    class DbConfig
    {
        private static DbConfig instance = null;
        private static readonly object instanceLock = new object();
        public string ConnectionString { get; private set; }

        public DbConfig()
        {
            ConnectionString = new IniFile("Linkage_data.ini").Read("ConnectionString", "Database");
        }

        public static DbConfig getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new DbConfig();
                }
                return instance;
            }
        }
    }
}
