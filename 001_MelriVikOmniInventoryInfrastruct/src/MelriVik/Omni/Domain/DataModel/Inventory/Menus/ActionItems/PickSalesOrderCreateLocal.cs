namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks sales orders into a new local document.
    /// </summary>
    public class PickSalesOrderCreateLocal : LocationActionItem
    {
        public PickSalesOrderCreateLocal(string locationCode)
            : base(locationCode)
        {
        }
    }
}
