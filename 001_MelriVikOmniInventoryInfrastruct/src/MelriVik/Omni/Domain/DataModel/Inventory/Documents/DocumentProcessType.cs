namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// Whether a document's goods are picked or received.
    /// </summary>
    public enum DocumentProcessType
    {
        Pick = 0,
        Receive = 1
    }
}
