namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders into a new document chosen from all orders.
    /// </summary>
    public class PickTransferOrderCreateAll : LocationActionItem
    {
        public PickTransferOrderCreateAll(string locationCode)
            : base(locationCode)
        {
        }
    }
}
