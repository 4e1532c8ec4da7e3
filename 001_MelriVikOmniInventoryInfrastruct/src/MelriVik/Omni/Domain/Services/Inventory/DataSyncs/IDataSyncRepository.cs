/*
 * Declares the reads and writes on the stored replication steps, keyed by DataSyncCode;
 * DataSyncService uses only three of the reads.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;

namespace MelriVik.Omni.Domain.Services.Inventory.DataSyncs
{
    /// <summary>
    /// The state of each replication step.
    /// </summary>
    public interface IDataSyncRepository
    {
        /// <summary>
        /// Two overloads read one step by code; this one also takes a DataUpdateType.
        /// </summary>
        DataSync DataSyncGetById(DataSyncCode code, DataUpdateType dataUpdateType);
        DataSync DataSyncGetById(DataSyncCode code);
        DataSync DataSyncDeleteById(DataSyncCode code);
        DataSync DataSyncGetLast();
        List<DataSync> DataSyncGetAll();
        void DataSyncSave(DataSync dataSync);
        void ClearLastUpdatedFlag();
    }
}
