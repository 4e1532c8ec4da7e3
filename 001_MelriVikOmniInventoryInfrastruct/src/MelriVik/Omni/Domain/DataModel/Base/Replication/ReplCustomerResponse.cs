using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplCustomer records.
    /// </summary>
    public class ReplCustomerResponse : ReplResponse
    {
        public List<ReplCustomer> Customers { get; set; }
    }
}
