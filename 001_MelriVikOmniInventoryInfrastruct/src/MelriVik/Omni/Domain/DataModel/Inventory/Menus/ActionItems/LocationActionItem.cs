namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// A document action that works on one location.
    /// </summary>
    public abstract class LocationActionItem : ActionItem
    {
        protected LocationActionItem(string locationCode)
        {
            LocationCode = locationCode;
        }

        public string LocationCode { get; private set; }
    }
}
