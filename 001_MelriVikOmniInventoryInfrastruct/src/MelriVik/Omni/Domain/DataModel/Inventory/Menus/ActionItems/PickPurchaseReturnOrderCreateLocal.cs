namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders into a new local document.
    /// </summary>
    public class PickPurchaseReturnOrderCreateLocal : LocationActionItem
    {
        public PickPurchaseReturnOrderCreateLocal(string locationCode)
            : base(locationCode)
        {
        }
    }
}
