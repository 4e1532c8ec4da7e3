namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from all orders, by their line list.
    /// </summary>
    public class PickTransferOrderAllList : LocationActionItem
    {
        public PickTransferOrderAllList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
