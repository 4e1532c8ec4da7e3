namespace MelriVik.Omni.Domain.DataModel.Inventory.Utils.AppSettings
{
    /// <summary>
    /// Which lines of a document are listed.
    /// </summary>
    public enum DocumentFilter
    {
        All = 0,
        EnteredItems = 1,
        RemainingItems = 2
    }
}
