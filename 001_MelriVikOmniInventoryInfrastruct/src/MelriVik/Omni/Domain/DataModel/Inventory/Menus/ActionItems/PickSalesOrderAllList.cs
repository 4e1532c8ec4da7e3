namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from all orders, by their line list.
    /// </summary>
    public class PickSalesOrderAllList : LocationActionItem
    {
        public PickSalesOrderAllList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
