namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents.SpecialCase
{
    /// <summary>
    /// Stands for a document that was not found.
    /// </summary>
    public class UnknownDocument : Document
    {
        public UnknownDocument(string id)
            : base(id)
        {
        }
    }
}
