namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the active orders, by their line list.
    /// </summary>
    public class ReceivePurchaseOrderActiveList : LocationActionItem
    {
        public ReceivePurchaseOrderActiveList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
