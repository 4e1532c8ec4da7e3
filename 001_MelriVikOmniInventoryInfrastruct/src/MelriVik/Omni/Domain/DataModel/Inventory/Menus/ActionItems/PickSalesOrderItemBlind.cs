namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class PickSalesOrderItemBlind : ItemDocumentActionItem
    {
        public PickSalesOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
