namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders from the documents kept on the device, by their line list.
    /// </summary>
    public class ReceivePurchaseOrderLocalList : LocationActionItem
    {
        public ReceivePurchaseOrderLocalList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
