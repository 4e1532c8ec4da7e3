namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from all orders, counted blind.
    /// </summary>
    public class PickSalesOrderAllBlind : LocationActionItem
    {
        public PickSalesOrderAllBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
