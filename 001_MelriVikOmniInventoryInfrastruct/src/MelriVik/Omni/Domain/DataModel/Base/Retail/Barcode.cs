using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Base.Retail
{
    /// <summary>
    /// A barcode; its id is the scanned code, and it points to an item, variant and unit.
    /// </summary>
    public class Barcode : Entity
    {
        public Barcode(string id)
            : base(id)
        {
        }

        public string ItemId { get; set; }
        public string Description { get; set; }
        public string VariantId { get; set; }
        public string UnitOfMeasureId { get; set; }
    }
}
