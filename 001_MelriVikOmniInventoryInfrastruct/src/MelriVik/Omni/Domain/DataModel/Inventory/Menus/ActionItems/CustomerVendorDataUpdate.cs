namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Replicates customers and vendors again, in full or as an update.
    /// </summary>
    public class CustomerVendorDataUpdate : DataUpdateActionItem
    {
        public CustomerVendorDataUpdate(DataUpdateType updateType)
            : base(updateType)
        {
        }
    }
}
