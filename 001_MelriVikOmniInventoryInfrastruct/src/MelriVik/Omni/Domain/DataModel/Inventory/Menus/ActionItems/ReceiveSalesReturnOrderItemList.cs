namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from the orders holding a scanned item, by their line list.
    /// </summary>
    public class ReceiveSalesReturnOrderItemList : ItemDocumentActionItem
    {
        public ReceiveSalesReturnOrderItemList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
