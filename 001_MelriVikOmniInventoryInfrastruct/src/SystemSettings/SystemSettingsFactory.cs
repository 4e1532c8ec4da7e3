/*
 * Reads the ID and VALUE columns of the current reader row into a SystemSetting;
 * SystemSettingsRepository.ValueGetByKey uses it and keeps only the Value.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.SystemSettings;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.SystemSettings
{
    internal class SystemSettingsFactory
    {
        internal static class FieldNames
        {
            public const string Id = "ID";
            public const string Value = "VALUE";
        }

        public SystemSetting BuildEntity(IDataReader reader)
        {
            SystemSetting systemSetting = new SystemSetting(reader[FieldNames.Id].ToString());
            systemSetting.Value = reader[FieldNames.Value].ToString();

            return systemSetting;
        }
    }
}
