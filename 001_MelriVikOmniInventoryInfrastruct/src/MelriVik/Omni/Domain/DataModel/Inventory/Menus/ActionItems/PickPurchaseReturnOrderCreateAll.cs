namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders into a new document chosen from all orders.
    /// </summary>
    public class PickPurchaseReturnOrderCreateAll : LocationActionItem
    {
        public PickPurchaseReturnOrderCreateAll(string locationCode)
            : base(locationCode)
        {
        }
    }
}
