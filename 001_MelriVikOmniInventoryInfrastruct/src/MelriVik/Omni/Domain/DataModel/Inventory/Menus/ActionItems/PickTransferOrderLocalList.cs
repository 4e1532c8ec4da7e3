namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders from the documents kept on the device, by their line list.
    /// </summary>
    public class PickTransferOrderLocalList : LocationActionItem
    {
        public PickTransferOrderLocalList(string locationCode)
            : base(locationCode)
        {
        }
    }
}
