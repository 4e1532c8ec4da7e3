/*
 * Stores and fetches string settings in the SYSTEMSETTINGS table as ID/VALUE pairs, each call
 * opening and closing its own SQLite connection from SQLHelper.ConnectionString. ValueSave upserts
 * a pair and ValueGetByKey reads one back through SystemSettingsFactory. Both methods wrap any
 * failure in an InventoryException with their own error code. The public key properties only hold
 * key names for callers to pass in; neither method reads them.
 */
using System;
using MelriVik.Omni.Domain.Services.Inventory.SystemSettings;
using Mono.Data.Sqlite;
using SQLHelper = Mobile.Utilities.SqlMobileHelper;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.SystemSettings;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.SystemSettings
{
    public class SystemSettingsRepository : ISystemSettingsRepository
    {
        static readonly string getSettingsByIdCommandText = "Select * From SYSTEMSETTINGS where ID=@ID";

        /// <summary>
        /// Key names set by the constructor; callers pass them to ValueSave or ValueGetByKey, and
        /// they can be changed after construction.
        /// </summary>
        public string TerminalKey { get; set; }
        public string StoreKey { get; set; }
        public string UrlKey { get; set; }
        public string TimeoutInSecKey { get; set; }
        public string BarcodeMaskPrefix { get; set; }

        /// <summary>
        /// INSERT OR REPLACE makes a save of an existing ID overwrite its VALUE instead of failing,
        /// when ID carries a unique or primary key constraint.
        /// </summary>
        string sqlSave = "INSERT OR REPLACE INTO SYSTEMSETTINGS(ID, VALUE) VALUES( @ID, @VALUE)";

        public SystemSettingsRepository()
        {
            TerminalKey = "Terminal";
            StoreKey = "Store";
            UrlKey = "Url";
            TimeoutInSecKey = "TimeoutInSec";
            BarcodeMaskPrefix = "Barcode.Mask.Prefix.StripCode"; 
        }

        #region Implementation of ISystemSettingsRepository

        /// <summary>
        /// Writes the key exactly as given, without trimming, while ValueGetByKey trims the key it
        /// looks up.
        /// </summary>
        public void ValueSave(string key, string value)
        {
            try
            {
               using (SqliteConnection conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(sqlSave, conn))
                    {
                        cmd.Parameters.Add("@ID", System.Data.DbType.String).Value = key;
                        cmd.Parameters.Add("@VALUE", System.Data.DbType.String).Value = value;

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.ErrorSavingSetting, ex);
            }
        }

        public string ValueGetByKey(string key)
        {
            var factory = new SystemSettingsFactory();
            string value = "";
            try
            {
                using (SqliteConnection conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getSettingsByIdCommandText, conn))
                    {
                        // The key is trimmed before binding, so "Store " looks up "Store"; a null
                        // key throws here and is rethrown as an InventoryException.
                        cmd.Parameters.Add("@ID", System.Data.DbType.String).Value = key.Trim();
                        SqliteDataReader reader = cmd.ExecuteReader();

                        // Only the first matching row is read; a missing key leaves value as the
                        // empty string.
                        if (reader.Read())
                        {
                            value = factory.BuildEntity(reader).Value;
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.ErrorGettingSettingByKey, ex);
            }
            // The stored value is returned trimmed, e.g. " 30 " comes back as "30"; a missing key
            // and an empty stored value both give an empty string.
            return value.Trim();
        }

        #endregion
    }
}
