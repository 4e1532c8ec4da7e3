namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from all orders, counted blind.
    /// </summary>
    public class PickTransferOrderAllBlind : LocationActionItem
    {
        public PickTransferOrderAllBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
