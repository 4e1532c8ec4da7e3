namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from the active orders, counted blind.
    /// </summary>
    public class PickPurchaseReturnOrderActiveBlind : LocationActionItem
    {
        public PickPurchaseReturnOrderActiveBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
