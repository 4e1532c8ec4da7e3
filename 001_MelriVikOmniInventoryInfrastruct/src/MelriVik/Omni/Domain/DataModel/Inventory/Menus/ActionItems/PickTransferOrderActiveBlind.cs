namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the active orders, counted blind.
    /// </summary>
    public class PickTransferOrderActiveBlind : LocationActionItem
    {
        public PickTransferOrderActiveBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
