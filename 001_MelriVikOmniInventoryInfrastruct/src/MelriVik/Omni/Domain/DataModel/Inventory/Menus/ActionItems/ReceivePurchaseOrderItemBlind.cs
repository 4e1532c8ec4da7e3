namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class ReceivePurchaseOrderItemBlind : ItemDocumentActionItem
    {
        public ReceivePurchaseOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
