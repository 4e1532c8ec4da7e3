using System;
using System.IO;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite
{
    /// <summary>
    /// Locates the on-device database and converts the stored 0/1 and text flags back to bool.
    /// </summary>
    public static class SqlMobileHelper
    {
        private static string databaseFilePath;

        /// <summary>
        /// The database file in the app's personal (data) folder, unless set to another path.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(databaseFilePath))
                {
                    databaseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MelriVikInventory.db3");
                }
                return databaseFilePath;
            }
            set { databaseFilePath = value; }
        }

        public static string ConnectionString
        {
            get { return "Data Source=" + DatabaseFilePath + ";Version=3"; }
        }

        /// <summary>
        /// Replication writes to the same database file as the repositories read.
        /// </summary>
        public static string ConnectionStringForReplication
        {
            get { return ConnectionString; }
        }

        /// <summary>
        /// True for true, "True", and any non-zero number or numeric text; false for everything
        /// else, including null and DBNull.
        /// </summary>
        public static bool ToBool(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            string text = value.ToString().Trim();
            bool result;
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            long number;
            return long.TryParse(text, out number) && number != 0;
        }
    }
}
