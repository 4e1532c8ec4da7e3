namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from all orders, by their line list.
    /// </summary>
    public class ReceivePurchaseOrderAllList : LocationActionItem
    {
        public ReceivePurchaseOrderAllList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
