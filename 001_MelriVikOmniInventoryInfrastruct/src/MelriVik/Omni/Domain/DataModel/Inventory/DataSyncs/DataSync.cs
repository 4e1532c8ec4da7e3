using System;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;

namespace MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs
{
    /// <summary>
    /// The state of one replication step: how far it got (LastRecordKey, Count of TotalCount) and
    /// whether its initial full run is done. Id is the name of its DataSyncCode.
    /// </summary>
    public class DataSync
    {
        public DataSync(DataSyncCode code)
        {
            Id = code.ToString();
        }

        public string Id { get; private set; }
        public int Count { get; set; }
        public int TotalCount { get; set; }
        public bool LastRowUpdated { get; set; }
        public bool InitialReplicationDone { get; set; }
        public DataUpdateType DataUpdateType { get; set; }
        public string LastRecordKey { get; set; }
        public DateTime? CreateDate { get; set; }
        public string CreatedBy { get; set; }
    }
}
