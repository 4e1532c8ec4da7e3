namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Replicates the master data again, in full or as an update.
    /// </summary>
    public class MasterDataUpdate : DataUpdateActionItem
    {
        public MasterDataUpdate(DataUpdateType updateType)
            : base(updateType)
        {
        }
    }
}
