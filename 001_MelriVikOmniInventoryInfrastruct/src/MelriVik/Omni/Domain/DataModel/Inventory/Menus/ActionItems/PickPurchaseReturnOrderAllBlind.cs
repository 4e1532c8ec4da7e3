namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from all orders, counted blind.
    /// </summary>
    public class PickPurchaseReturnOrderAllBlind : LocationActionItem
    {
        public PickPurchaseReturnOrderAllBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
