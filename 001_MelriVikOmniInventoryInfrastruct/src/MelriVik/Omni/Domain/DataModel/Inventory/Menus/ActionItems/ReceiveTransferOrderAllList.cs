namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from all orders, by their line list.
    /// </summary>
    public class ReceiveTransferOrderAllList : LocationActionItem
    {
        public ReceiveTransferOrderAllList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
