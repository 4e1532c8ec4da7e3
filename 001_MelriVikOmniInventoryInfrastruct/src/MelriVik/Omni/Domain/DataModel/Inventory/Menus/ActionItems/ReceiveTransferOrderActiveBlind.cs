namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from the active orders, counted blind.
    /// </summary>
    public class ReceiveTransferOrderActiveBlind : LocationActionItem
    {
        public ReceiveTransferOrderActiveBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
