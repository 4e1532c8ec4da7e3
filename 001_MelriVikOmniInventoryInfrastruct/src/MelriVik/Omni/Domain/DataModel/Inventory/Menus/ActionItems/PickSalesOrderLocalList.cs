namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders from the documents kept on the device, by their line list.
    /// </summary>
    public class PickSalesOrderLocalList : LocationActionItem
    {
        public PickSalesOrderLocalList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
