namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from the documents kept on the device, by their line list.
    /// </summary>
    public class PickPurchaseReturnOrderLocalList : LocationActionItem
    {
        public PickPurchaseReturnOrderLocalList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
