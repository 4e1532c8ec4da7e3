namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the documents kept on the device, counted blind.
    /// </summary>
    public class PickTransferOrderLocalBlind : LocationActionItem
    {
        public PickTransferOrderLocalBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
