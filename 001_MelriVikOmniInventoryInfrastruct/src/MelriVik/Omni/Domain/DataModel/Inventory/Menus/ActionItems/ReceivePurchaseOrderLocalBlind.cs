namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the documents kept on the device, counted blind.
    /// </summary>
    public class ReceivePurchaseOrderLocalBlind : LocationActionItem
    {
        public ReceivePurchaseOrderLocalBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
