namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from all orders, counted blind.
    /// </summary>
    public class ReceiveSalesReturnOrderAllBlind : LocationActionItem
    {
        public ReceiveSalesReturnOrderAllBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
