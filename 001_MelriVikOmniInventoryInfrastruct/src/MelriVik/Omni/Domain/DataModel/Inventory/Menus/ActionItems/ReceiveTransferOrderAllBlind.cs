namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from all orders, counted blind.
    /// </summary>
    public class ReceiveTransferOrderAllBlind : LocationActionItem
    {
        public ReceiveTransferOrderAllBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
