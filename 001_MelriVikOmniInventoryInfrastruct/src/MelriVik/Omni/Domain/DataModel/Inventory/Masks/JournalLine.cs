using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// One line of a mask's journal: a quantity of an item (in UnitOfMeasure) counted in the area
    /// AreaId. Id is the line number.
    /// </summary>
    public class JournalLine : Entity
    {
        public JournalLine(string id)
            : base(id)
        {
        }

        public InventoryItem Item { get; set; }
        public decimal Qty { get; set; }
        public bool Voided { get; set; }
        public string AreaId { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }
    }
}
