namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// An item as the service replicates it; IsDeleted asks for its removal.
    /// </summary>
    public class ReplItem
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string ProductGroupId { get; set; }
        public string BaseUnitOfMeasure { get; set; }
        public string PurchUnitOfMeasure { get; set; }
        public string SalseUnitOfMeasure { get; set; }
        public string VendorId { get; set; }
        public string VendorItemId { get; set; }
        public bool ScaleItem { get; set; }
        public bool IsDeleted { get; set; }
    }
}
