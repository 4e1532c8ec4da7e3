namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// A document action that finds its documents by the items they hold; an item's context menu
    /// offers these.
    /// </summary>
    public abstract class ItemDocumentActionItem : LocationActionItem
    {
        protected ItemDocumentActionItem(string locationCode)
            : base(locationCode)
        {
        }
    }
}
