namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from the active orders, counted blind.
    /// </summary>
    public class PickSalesOrderActiveBlind : LocationActionItem
    {
        public PickSalesOrderActiveBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
