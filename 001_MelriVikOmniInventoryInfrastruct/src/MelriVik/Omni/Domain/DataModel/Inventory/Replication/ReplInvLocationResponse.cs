using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// One page of ReplInvLocation records.
    /// </summary>
    public class ReplInvLocationResponse : ReplResponse
    {
        public List<ReplInvLocation> Locations { get; set; }
    }
}
