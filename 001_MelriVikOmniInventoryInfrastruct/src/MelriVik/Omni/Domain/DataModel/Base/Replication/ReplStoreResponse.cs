using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplStore records.
    /// </summary>
    public class ReplStoreResponse : ReplResponse
    {
        public List<ReplStore> Stores { get; set; }
    }
}
