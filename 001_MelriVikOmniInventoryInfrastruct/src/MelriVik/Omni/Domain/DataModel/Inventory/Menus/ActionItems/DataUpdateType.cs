namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// How a replication step asks for its data. Stored as its number in the data sync table, so
    /// the values must not change.
    /// </summary>
    public enum DataUpdateType
    {
        Full = 0,
        Delta = 1,
        ALL = 2,
        NEW = 3,
        InfoOnly = 4,
        LastKeyOnly = 5,
        KeyAndRecordsRemaining = 6,
        OnlyNew = 7
    }
}
