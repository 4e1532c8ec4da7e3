namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from the documents kept on the device, counted blind.
    /// </summary>
    public class PickSalesOrderLocalBlind : LocationActionItem
    {
        public PickSalesOrderLocalBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
