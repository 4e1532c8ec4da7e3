using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// One page of ReplItem records.
    /// </summary>
    public class ReplItemResponse : ReplResponse
    {
        public List<ReplItem> Items { get; set; }
    }
}
