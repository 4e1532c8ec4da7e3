namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders into a new document chosen from the active orders.
    /// </summary>
    public class PickSalesOrderCreateActive : LocationActionItem
    {
        public PickSalesOrderCreateActive(string locationCode)
            : base(locationCode)
        {
        }
    }
}
