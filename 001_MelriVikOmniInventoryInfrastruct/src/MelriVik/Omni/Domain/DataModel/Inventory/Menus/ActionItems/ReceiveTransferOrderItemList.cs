namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from the orders holding a scanned item, by their line list.
    /// </summary>
    public class ReceiveTransferOrderItemList : ItemDocumentActionItem
    {
        public ReceiveTransferOrderItemList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
