namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from the orders holding a scanned item, by their line list.
    /// </summary>
    public class PickSalesOrderItemList : ItemDocumentActionItem
    {
        public PickSalesOrderItemList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
