namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// What an inventory location is.
    /// </summary>
    public enum InventoryLocationType
    {
        Store = 0
    }
}
