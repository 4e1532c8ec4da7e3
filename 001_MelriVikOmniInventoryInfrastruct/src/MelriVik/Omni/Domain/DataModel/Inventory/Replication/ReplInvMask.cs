using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// A mask as the service replicates it, with its counting areas. SeqNumber is the mask id;
    /// EntryType is the mask type and TypeOfEntering the entry type, as numbers.
    /// </summary>
    public class ReplInvMask
    {
        public string SeqNumber { get; set; }
        public string Description { get; set; }
        public string StoreId { get; set; }
        public int EntryType { get; set; }
        public int Unit { get; set; }
        public string VendorNo { get; set; }
        public string DocumentGroup { get; set; }
        public bool UseArea { get; set; }
        public int TypeOfEntering { get; set; }
        public int QuantityMethod { get; set; }
        public decimal QuickDefaultQuantity { get; set; }
        public int SearchForItemBy { get; set; }
        public string ProductGroupFilter { get; set; }
        public List<ReplInvCountingArea> CountAreas { get; set; }
    }
}
