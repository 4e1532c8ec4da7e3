namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the orders holding a scanned item, counted blind.
    /// </summary>
    public class PickTransferOrderItemBlind : LocationActionItem
    {
        public PickTransferOrderItemBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
