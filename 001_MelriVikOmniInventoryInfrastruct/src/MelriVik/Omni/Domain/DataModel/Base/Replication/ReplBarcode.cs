namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A barcode as the service replicates it; IsDeleted asks for its removal.
    /// </summary>
    public class ReplBarcode
    {
        public string Id { get; set; }
        public string ItemId { get; set; }
        public string Description { get; set; }
        public string VariantId { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool IsDeleted { get; set; }
    }
}
