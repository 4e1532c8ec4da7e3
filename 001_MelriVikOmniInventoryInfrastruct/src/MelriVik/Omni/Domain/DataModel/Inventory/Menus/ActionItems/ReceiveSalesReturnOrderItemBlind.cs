namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class ReceiveSalesReturnOrderItemBlind : ItemDocumentActionItem
    {
        public ReceiveSalesReturnOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
