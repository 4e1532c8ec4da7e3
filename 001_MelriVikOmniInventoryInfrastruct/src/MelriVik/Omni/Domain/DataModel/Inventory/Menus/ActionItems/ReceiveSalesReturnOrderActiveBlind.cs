namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from the active orders, counted blind.
    /// </summary>
    public class ReceiveSalesReturnOrderActiveBlind : LocationActionItem
    {
        public ReceiveSalesReturnOrderActiveBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
