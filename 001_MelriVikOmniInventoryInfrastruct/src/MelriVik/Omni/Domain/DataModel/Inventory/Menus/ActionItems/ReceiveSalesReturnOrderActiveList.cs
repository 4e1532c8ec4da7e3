namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from the active orders, by their line list.
    /// </summary>
    public class ReceiveSalesReturnOrderActiveList : LocationActionItem
    {
        public ReceiveSalesReturnOrderActiveList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
