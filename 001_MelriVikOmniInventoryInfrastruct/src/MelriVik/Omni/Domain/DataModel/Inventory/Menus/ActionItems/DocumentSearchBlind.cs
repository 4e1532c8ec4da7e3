namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Searches a document by its number and opens it for a blind count.
    /// </summary>
    public class DocumentSearchBlind : LocationActionItem
    {
        public DocumentSearchBlind(string locationCode)
            : base(locationCode)
        {
        }
    }
}
