using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Base.Retail
{
    /// <summary>
    /// A variant of an item with the values of its (up to six) dimensions.
    /// </summary>
    public class VariantRegistration : Entity
    {
        public VariantRegistration(string id)
            : base(id)
        {
        }

        public string FrameworkCode { get; set; }
        public string Dimension1 { get; set; }
        public string Dimension2 { get; set; }
        public string Dimension3 { get; set; }
        public string Dimension4 { get; set; }
        public string Dimension5 { get; set; }
        public string Dimension6 { get; set; }
    }
}
