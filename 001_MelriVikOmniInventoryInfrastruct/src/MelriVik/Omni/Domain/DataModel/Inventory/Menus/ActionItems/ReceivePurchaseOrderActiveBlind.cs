namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the active orders, counted blind.
    /// </summary>
    public class ReceivePurchaseOrderActiveBlind : LocationActionItem
    {
        public ReceivePurchaseOrderActiveBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
