using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// One page of ReplInvMask records.
    /// </summary>
    public class ReplInvMaskResponse : ReplResponse
    {
        public List<ReplInvMask> Masks { get; set; }
    }
}
