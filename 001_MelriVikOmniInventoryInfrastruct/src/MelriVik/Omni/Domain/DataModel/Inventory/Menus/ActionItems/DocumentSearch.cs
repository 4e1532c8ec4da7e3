namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Searches a document by its number and opens it with its line list.
    /// </summary>
    public class DocumentSearch : LocationActionItem
    {
        public DocumentSearch(string locationCode)
            : base(locationCode)
        {
        }
    }
}
