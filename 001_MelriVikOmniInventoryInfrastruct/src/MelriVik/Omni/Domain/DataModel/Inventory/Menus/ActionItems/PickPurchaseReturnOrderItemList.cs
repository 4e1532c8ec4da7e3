namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from the orders holding a scanned item, by their line list.
    /// </summary>
    public class PickPurchaseReturnOrderItemList : ItemDocumentActionItem
    {
        public PickPurchaseReturnOrderItemList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
