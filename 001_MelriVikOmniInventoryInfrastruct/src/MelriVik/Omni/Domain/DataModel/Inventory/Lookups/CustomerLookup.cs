using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Lookups
{
    /// <summary>
    /// The card of a customer as the service shows it: Lines in card view order.
    /// </summary>
    public class CustomerLookup
    {
        public string Id { get; set; }
        public List<LookupLine> Lines { get; set; }
    }
}
