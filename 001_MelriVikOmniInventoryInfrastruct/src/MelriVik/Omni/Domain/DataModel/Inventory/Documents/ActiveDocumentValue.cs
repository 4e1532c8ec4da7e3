namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// A vendor, customer or location (Value, with its Description) that has active documents.
    /// </summary>
    public class ActiveDocumentValue
    {
        public string Value { get; set; }
        public string Description { get; set; }
        public int NumberOfDocuments { get; set; }
    }
}
