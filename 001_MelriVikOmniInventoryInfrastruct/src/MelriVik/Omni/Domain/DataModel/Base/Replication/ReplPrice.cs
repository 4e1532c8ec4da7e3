namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// The unit price of an item (variant, unit of measure) in a store.
    /// </summary>
    public class ReplPrice
    {
        public string StoreId { get; set; }
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
    }
}
