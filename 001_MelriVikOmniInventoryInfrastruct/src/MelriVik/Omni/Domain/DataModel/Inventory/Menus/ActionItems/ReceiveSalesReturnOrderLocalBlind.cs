namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from the documents kept on the device, counted blind.
    /// </summary>
    public class ReceiveSalesReturnOrderLocalBlind : LocationActionItem
    {
        public ReceiveSalesReturnOrderLocalBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
