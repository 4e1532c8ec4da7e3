namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders into a new document chosen from all orders.
    /// </summary>
    public class PickSalesOrderCreateAll : LocationActionItem
    {
        public PickSalesOrderCreateAll(string locationCode)
            : base(locationCode)
        {
        }
    }
}
