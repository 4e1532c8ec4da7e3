namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from the documents kept on the device, counted blind.
    /// </summary>
    public class PickPurchaseReturnOrderLocalBlind : LocationActionItem
    {
        public PickPurchaseReturnOrderLocalBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
