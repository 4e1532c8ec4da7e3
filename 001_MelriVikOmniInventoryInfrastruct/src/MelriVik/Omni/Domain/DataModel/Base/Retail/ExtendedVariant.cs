namespace MelriVik.Omni.Domain.DataModel.Base.Retail
{
    /// <summary>
    /// One value a variant dimension of an item can take, in LogicalOrder.
    /// </summary>
    public class ExtendedVariant
    {
        public string ItemId { get; set; }
        public string FrameworkCode { get; set; }
        public int Dimension { get; set; }
        public string Code { get; set; }
        public string Value { get; set; }
        public int LogicalOrder { get; set; }
    }
}
