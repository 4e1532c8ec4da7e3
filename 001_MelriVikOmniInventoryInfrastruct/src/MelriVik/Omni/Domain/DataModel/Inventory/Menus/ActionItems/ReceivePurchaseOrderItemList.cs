namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the orders holding a scanned item, by their line list.
    /// </summary>
    public class ReceivePurchaseOrderItemList : ItemDocumentActionItem
    {
        public ReceivePurchaseOrderItemList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
