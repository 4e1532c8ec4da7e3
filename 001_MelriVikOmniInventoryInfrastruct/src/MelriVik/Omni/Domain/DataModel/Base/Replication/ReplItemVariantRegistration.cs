namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A variant of an item as the service replicates it; IsDeleted asks for its removal.
    /// </summary>
    public class ReplItemVariantRegistration
    {
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string FrameworkCode { get; set; }
        public string VariantDimension1 { get; set; }
        public string VariantDimension2 { get; set; }
        public string VariantDimension3 { get; set; }
        public string VariantDimension4 { get; set; }
        public string VariantDimension5 { get; set; }
        public string VariantDimension6 { get; set; }
        public bool IsDeleted { get; set; }
    }
}
