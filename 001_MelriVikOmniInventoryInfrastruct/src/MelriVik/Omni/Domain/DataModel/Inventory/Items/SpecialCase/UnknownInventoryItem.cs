namespace MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase
{
    /// <summary>
    /// Stands for an item that was not found.
    /// </summary>
    public class UnknownInventoryItem : InventoryItem
    {
        public UnknownInventoryItem(string id)
            : base(id)
        {
        }
    }
}
