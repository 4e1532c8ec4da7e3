namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the active orders, by their line list.
    /// </summary>
    public class PickTransferOrderActiveList : LocationActionItem
    {
        public PickTransferOrderActiveList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
