using System;
using System.IO;

namespace lib
{
    /// <summary>
    /// Appends one timestamped line per call to Linkage_data.log in the working directory. The
    /// nine workers share the one instance, so each write is locked.
    /// </summary>
    public class LogWriter
    {
        private static LogWriter instance = null;
        private static readonly object instanceLock = new object();
        private const string LOG = "Linkage_data.log";

        public static LogWriter getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new LogWriter();
                }
                return instance;
            }
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        private void Write(string level, string message)
        {
            lock (instanceLock)
            {
                File.AppendAllText(LOG, string.Format("[{0}] {1} {2}{3}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), level, message, Environment.NewLine));
            }
        }
    }
}
