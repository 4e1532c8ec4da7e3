namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from the active orders, by their line list.
    /// </summary>
    public class ReceiveTransferOrderActiveList : LocationActionItem
    {
        public ReceiveTransferOrderActiveList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
