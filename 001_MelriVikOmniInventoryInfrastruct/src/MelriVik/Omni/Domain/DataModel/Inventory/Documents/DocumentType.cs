namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// Which documents a search returns: all open ones, or new ones to create a document from.
    /// </summary>
    public enum DocumentType
    {
        All = 0,
        New = 1
    }
}
