namespace MelriVik.Omni.Domain.Services.Inventory.SystemSettings
{
    /// <summary>
    /// The settings kept on the device, by key.
    /// </summary>
    public interface ISystemSettingsRepository
    {
        void ValueSave(string key, string value);
        string ValueGetByKey(string key);
    }
}
