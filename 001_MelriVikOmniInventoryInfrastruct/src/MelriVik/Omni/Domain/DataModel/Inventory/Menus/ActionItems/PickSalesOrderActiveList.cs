namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from the active orders, by their line list.
    /// </summary>
    public class PickSalesOrderActiveList : LocationActionItem
    {
        public PickSalesOrderActiveList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
