namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives sales return orders from the documents kept on the device, by their line list.
    /// </summary>
    public class ReceiveSalesReturnOrderLocalList : LocationActionItem
    {
        public ReceiveSalesReturnOrderLocalList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
