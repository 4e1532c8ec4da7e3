namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from all orders, by their line list.
    /// </summary>
    public class PickPurchaseReturnOrderAllList : LocationActionItem
    {
        public PickPurchaseReturnOrderAllList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
