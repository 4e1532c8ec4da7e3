namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders into a new document chosen from all orders.
    /// </summary>
    public class ReceivePurchaseOrderCreateAll : LocationActionItem
    {
        public ReceivePurchaseOrderCreateAll(string locationCode)
            : base(locationCode)
        {
        }
    }
}
