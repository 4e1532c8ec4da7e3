namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A unit of measure of an item; QtyPrUOM is how many base units it holds.
    /// </summary>
    public class ReplItemUnitOfMeasure
    {
        public string ItemId { get; set; }
        public string Code { get; set; }
        public decimal QtyPrUOM { get; set; }
    }
}
