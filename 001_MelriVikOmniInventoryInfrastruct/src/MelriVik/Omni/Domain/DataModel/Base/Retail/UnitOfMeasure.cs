using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Base.Retail
{
    /// <summary>
    /// A unit of measure of an item; QtyPerUom is how many base units it holds.
    /// </summary>
    public class UnitOfMeasure : Entity
    {
        public UnitOfMeasure(string id, decimal qtyPerUom)
            : base(id)
        {
            QtyPerUom = qtyPerUom;
        }

        public decimal QtyPerUom { get; set; }
    }
}
