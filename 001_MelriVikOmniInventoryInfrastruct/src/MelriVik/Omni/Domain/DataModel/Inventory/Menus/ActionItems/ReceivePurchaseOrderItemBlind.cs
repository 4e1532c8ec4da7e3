namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class ReceivePurchaseOrderItemBlind : LocationActionItem
    {
        public ReceivePurchaseOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
