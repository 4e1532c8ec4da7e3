using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Lookups
{
    /// <summary>
    /// The card of an item (and variant) as the service shows it: Lines in card view order.
    /// </summary>
    public class ItemLookup
    {
        public string Id { get; set; }
        public string VariantCode { get; set; }
        public List<LookupLine> Lines { get; set; }
    }
}
