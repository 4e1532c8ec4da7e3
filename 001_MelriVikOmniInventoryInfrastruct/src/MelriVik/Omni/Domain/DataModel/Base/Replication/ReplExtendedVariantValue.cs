namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One value of a variant dimension of an item.
    /// </summary>
    public class ReplExtendedVariantValue
    {
        public string ItemId { get; set; }
        public string FrameworkCode { get; set; }
        public int Dimensions { get; set; }
        public string Code { get; set; }
        public string Value { get; set; }
        public int LogicalOrder { get; set; }
    }
}
