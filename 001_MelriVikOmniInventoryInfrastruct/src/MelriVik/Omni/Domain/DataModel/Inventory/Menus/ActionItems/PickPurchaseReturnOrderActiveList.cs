namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from the active orders, by their line list.
    /// </summary>
    public class PickPurchaseReturnOrderActiveList : LocationActionItem
    {
        public PickPurchaseReturnOrderActiveList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
