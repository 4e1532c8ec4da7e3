namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from the documents kept on the device, counted blind.
    /// </summary>
    public class ReceiveTransferOrderLocalBlind : LocationActionItem
    {
        public ReceiveTransferOrderLocalBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
