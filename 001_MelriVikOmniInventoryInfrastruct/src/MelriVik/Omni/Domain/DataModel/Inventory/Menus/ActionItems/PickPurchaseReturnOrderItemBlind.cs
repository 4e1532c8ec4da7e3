namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks purchase return orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class PickPurchaseReturnOrderItemBlind : ItemDocumentActionItem
    {
        public PickPurchaseReturnOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
