namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from the documents kept on the device, by their line list.
    /// </summary>
    public class ReceiveTransferOrderLocalList : LocationActionItem
    {
        public ReceiveTransferOrderLocalList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
