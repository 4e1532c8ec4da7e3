using System;
using System.IO;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;

namespace Presentation.Utils
{
    /// <summary>
    /// Appends time-stamped lines to the app's log file, which lies beside its database. Callable
    /// from any thread.
    /// </summary>
    public static class LogUtils
    {
        const string LogFileName = "InventoryLog.txt";

        static readonly object fileLock = new object();

        public static string LogFilePath
        {
            get { return Path.Combine(Path.GetDirectoryName(SqlMobileHelper.DatabaseFilePath), LogFileName); }
        }

        public static void Log(string message)
        {
            try
            {
                lock (fileLock)
                {
                    File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // Logging is best effort: a failed write must not break the caller, which is often
                // already handling an error.
            }
        }
    }
}
