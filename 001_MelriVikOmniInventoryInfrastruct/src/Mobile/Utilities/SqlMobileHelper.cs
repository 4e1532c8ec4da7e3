using Helper = MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.SqlMobileHelper;

namespace Mobile.Utilities
{
    /// <summary>
    /// The older name of MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.SqlMobileHelper;
    /// forwards to it so both names use one database.
    /// </summary>
    public static class SqlMobileHelper
    {
        public static string ConnectionString
        {
            get { return Helper.ConnectionString; }
        }

        public static bool ToBool(object value)
        {
            return Helper.ToBool(value);
        }
    }
}
