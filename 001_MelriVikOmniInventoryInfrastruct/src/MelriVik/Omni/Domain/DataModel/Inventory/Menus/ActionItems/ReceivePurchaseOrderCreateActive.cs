namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders into a new document chosen from the active orders.
    /// </summary>
    public class ReceivePurchaseOrderCreateActive : LocationActionItem
    {
        public ReceivePurchaseOrderCreateActive(string locationCode)
            : base(locationCode)
        {
        }
    }
}
