namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives transfer orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class ReceiveTransferOrderItemBlind : ItemDocumentActionItem
    {
        public ReceiveTransferOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
