namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from all orders, by their line list.
    /// </summary>
    public class ReceiveSalesReturnOrderAllList : LocationActionItem
    {
        public ReceiveSalesReturnOrderAllList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
