namespace MelriVik.Omni.Domain.DataModel.Inventory.Terminals
{
    /// <summary>
    /// The device the app runs on, as the back office identifies it.
    /// </summary>
    public class MobileDevice
    {
        public string EncryptedUniqueIdAndMajorVersion { get; set; }
    }
}
