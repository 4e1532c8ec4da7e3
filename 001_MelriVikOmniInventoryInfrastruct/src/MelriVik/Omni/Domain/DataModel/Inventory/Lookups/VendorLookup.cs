using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Lookups
{
    /// <summary>
    /// The card of a vendor as the service shows it: Lines in card view order.
    /// </summary>
    public class VendorLookup
    {
        public string Id { get; set; }
        public List<LookupLine> Lines { get; set; }
    }
}
