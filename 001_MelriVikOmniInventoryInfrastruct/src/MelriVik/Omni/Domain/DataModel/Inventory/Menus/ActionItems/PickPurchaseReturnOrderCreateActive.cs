namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders into a new document chosen from the active orders.
    /// </summary>
    public class PickPurchaseReturnOrderCreateActive : LocationActionItem
    {
        public PickPurchaseReturnOrderCreateActive(string locationCode)
            : base(locationCode)
        {
        }
    }
}
