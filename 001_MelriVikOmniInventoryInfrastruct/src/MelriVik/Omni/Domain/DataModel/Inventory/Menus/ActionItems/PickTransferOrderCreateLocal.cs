namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Picks transfer orders into a new local document.
    /// </summary>
    public class PickTransferOrderCreateLocal : LocationActionItem
    {
        public PickTransferOrderCreateLocal(string locationCode)
            : base(locationCode)
        {
        }
    }
}
