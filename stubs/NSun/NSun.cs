// Replacement for the NSun library, written from its callers in this program (see README):
// the connection, the loader, the key attributes and the file log.
using System;
using System.Configuration;
using System.IO;
using NSun.Common;

namespace NSun
{
    /// <summary>
    /// The connection string of the given name in the program's App.config.
    /// </summary>
    public class ConnectionDatabase
    {
        internal readonly string ConnectionString;

        public ConnectionDatabase(string name)
        {
            ConnectionString = ConfigurationManager.ConnectionStrings[name].ConnectionString;
        }
    }

    public static class DbBaseLoader
    {
        /// <summary>
        /// Sets the database that every entity and query uses from then on.
        /// </summary>
        public static void LoaderFactory(ConnectionDatabase db)
        {
            Db.ConnectionString = db.ConnectionString;
        }
    }

    /// <summary>
    /// The key column is filled by the database on insert.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IncrementAttribute : Attribute
    {
    }

    /// <summary>
    /// The key column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryAttribute : Attribute
    {
    }

    public delegate void LogHandler(string logMsg);

    /// <summary>
    /// Appends dated lines to log.txt beside the program.
    /// </summary>
    public class FileLog
    {
        public void Write(Exception ex)
        {
            File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "log.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex.Message + Environment.NewLine);
        }
    }
}
