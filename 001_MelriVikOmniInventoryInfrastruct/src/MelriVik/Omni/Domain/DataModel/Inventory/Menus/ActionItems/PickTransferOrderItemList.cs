namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the orders holding a scanned item, by their line list.
    /// </summary>
    public class PickTransferOrderItemList : ItemDocumentActionItem
    {
        public PickTransferOrderItemList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
