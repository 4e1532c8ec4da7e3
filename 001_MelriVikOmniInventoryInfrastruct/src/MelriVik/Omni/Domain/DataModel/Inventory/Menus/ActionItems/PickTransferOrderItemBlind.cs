namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class PickTransferOrderItemBlind : ItemDocumentActionItem
    {
        public PickTransferOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
