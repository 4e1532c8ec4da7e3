namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Receives purchase orders into a new local document.
    /// </summary>
    public class ReceivePurchaseOrderCreateLocal : LocationActionItem
    {
        public ReceivePurchaseOrderCreateLocal(string locationCode)
            : base(locationCode)
        {
        }
    }
}
