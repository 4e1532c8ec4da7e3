using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplVendor records.
    /// </summary>
    public class ReplVendorResponse : ReplResponse
    {
        public List<ReplVendor> Vendors { get; set; }
    }
}
