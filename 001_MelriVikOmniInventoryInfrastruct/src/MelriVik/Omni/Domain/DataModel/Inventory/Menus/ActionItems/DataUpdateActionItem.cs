namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// A replication started from the menu; UpdateType tells a full run from an update.
    /// </summary>
    public abstract class DataUpdateActionItem : ActionItem
    {
        protected DataUpdateActionItem(DataUpdateType updateType)
        {
            UpdateType = updateType;
        }

        public DataUpdateType UpdateType { get; private set; }
    }
}
