namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from all orders, counted blind.
    /// </summary>
    public class ReceivePurchaseOrderAllBlind : LocationActionItem
    {
        public ReceivePurchaseOrderAllBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
