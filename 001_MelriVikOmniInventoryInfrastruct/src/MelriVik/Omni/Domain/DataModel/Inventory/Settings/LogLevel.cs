namespace MelriVik.Omni.Domain.DataModel.Inventory.Settings
{
    /// <summary>
    /// The levels stored in Log.LogLevel.
    /// </summary>
    public static class LogLevel
    {
        public const int Error = 1;
    }
}
