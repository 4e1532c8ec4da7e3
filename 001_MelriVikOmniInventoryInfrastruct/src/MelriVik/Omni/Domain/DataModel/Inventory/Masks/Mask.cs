using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks.Journals;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// A mask (worksheet template): how items are counted or moved, and the journal of lines
    /// entered on it.
    /// </summary>
    public class Mask : Entity
    {
        public Mask(string id)
            : base(id)
        {
        }

        public string Description { get; set; }
        public MaskType Type { get; set; }
        public MaskUnit Unit { get; set; }
        public Vendor Vendor { get; set; }
        public MaskGroup Group { get; set; }
        public bool UseArea { get; set; }
        public MaskEntryType EntryType { get; set; }
        public QuantityMethod QuantityMethod { get; set; }
        public MaskSearchForItemBy SearchForItemBy { get; set; }
        public string ProductGroupFilter { get; set; }
        public Journal Journal { get; set; }
    }
}
