namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders into a new document chosen from the active orders.
    /// </summary>
    public class PickTransferOrderCreateActive : LocationActionItem
    {
        public PickTransferOrderCreateActive(string locationCode)
            : base(locationCode)
        {
        }
    }
}
