namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// The one or two items (with their variants) the documents of a search must hold.
    /// </summary>
    public class ItemDocument
    {
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string ItemId2 { get; set; }
        public string VariantId2 { get; set; }
    }
}
