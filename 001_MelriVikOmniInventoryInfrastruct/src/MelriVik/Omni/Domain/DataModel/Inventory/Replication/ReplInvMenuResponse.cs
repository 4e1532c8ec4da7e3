using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// One page of ReplInvMenu records.
    /// </summary>
    public class ReplInvMenuResponse : ReplResponse
    {
        public List<ReplInvMenu> Menus { get; set; }
    }
}
