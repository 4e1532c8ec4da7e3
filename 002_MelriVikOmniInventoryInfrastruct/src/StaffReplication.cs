/*
 * Downloads a store's staff records from the replication service in batches and saves them
 * locally, either fully or as a delta. Replicate uses the last ReplInvStaff sync record to choose
 * Delta once the initial replication is done. Otherwise it runs Full from the stored key or an
 * empty one, and clears the table only when no record exists. Each pass fetches a batch through
 * ReplicateStaff, saves it with SaveToSql and records the running count, total and key. It stops
 * when nothing remains, or after 500 passes, which raises ReplicationBatchLimit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class StaffReplication : BaseReplication, IStaffReplication
    {
        readonly StaffImportRepository importRepository;

        public StaffReplication()
        {
            importRepository = new StaffImportRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize, string mobileDeviceId)
        {
            DataUpdateType dataUpdateType = DataUpdateType.Full;
            string lastRecordKey = "";
            int recordsRemaining = 0;
            int runCounter = 0;

            TotalCount = 0;
            int syncCount = 0;

            try
            {
                DataSync lastDataSync = LastDataSync(DataSyncCode.ReplInvStaff);
                if (lastDataSync != null)
                {
                    if (lastDataSync.InitialReplicationDone)
                        dataUpdateType = DataUpdateType.Delta;
                }

                if (lastDataSync != null)
                    lastRecordKey = lastDataSync.LastRecordKey;

                do
                {
                    // Unlike store and location replication, the table is cleared here before the
                    // first fetch, so a failed first fetch leaves the staff table empty.
                    if (dataUpdateType == DataUpdateType.Full && runCounter == 0 && lastDataSync == null)
                        DeleteAll();

                    List<ReplStaff> staff = ReplicateStaff(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(staff);
                    syncCount += staff.Count();

                    // TotalCount comes from the first pass only. For example, 40 staff with 0
                    // remaining gives 40, and the loop ends after one pass with the last-row flag
                    // set to true.
                    if (TotalCount == 0)
                        TotalCount = staff.Count() + recordsRemaining;

			        SaveToDataSync(DataSyncCode.ReplInvStaff, syncCount, TotalCount, lastRecordKey, dataUpdateType, recordsRemaining == 0);

                    runCounter++;
                }
                while (recordsRemaining > 0 && runCounter < 500);

                if (recordsRemaining > 0 && runCounter >= 500)
                    throw new InventoryException(InventoryErrorCode.ReplicationBatchLimit);
            }
            catch (DordaViaException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The logged context includes the mode, so a failed delta run can be told apart
                // from a full one.
                string msg = String.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("StaffReplication.Replicate", msg, ex);

                if (ex is InventoryException)
                    throw ex;
                // Only errors that are not already an InventoryException are wrapped, under
                // CanNotLocateStaff.
                throw new InventoryException(InventoryErrorCode.CanNotLocateStaff, ex);
            }
        }

        List<ReplStaff> ReplicateStaff(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            bool fullReplication = dataUpdateType == DataUpdateType.Full;
            string serverCountDevice = "";

            List<ReplStaff> staff = new List<ReplStaff>();

            // Makes up to retryCounter attempts. An XmlException skips the remaining attempts.
            for (int counter = 1; counter <= retryCounter; counter++)
            {
                try
                {
                    ReplStaffResponse staffResponse = replicationRepository.ReplInvStaff(storeId, batchSize, fullReplication, lastRecordKey, serverCountDevice);
                    recordsRemaining = staffResponse.RecordsRemaining;
                    // LastKey marks where the next batch of this run begins. MaxKey is kept once
                    // the last batch arrives, and it is the key the sync record stores for the
                    // next run.
                    if (recordsRemaining == 0)
                        lastRecordKey = staffResponse.MaxKey;
                    else
                        lastRecordKey = staffResponse.LastKey;
                    staff.AddRange(staffResponse.Staff);
                    break;
                }
                catch (XmlException exml)
                {
                    throw exml;
                }
                catch (Exception e)
                {
                    if (counter == retryCounter)
                        throw e;

                    continue;
                }
            }

            // An empty response overrides any remaining count, so the caller's loop stops.
            if (staff.Count == 0)
                recordsRemaining = 0;

            return staff;
        }

        void SaveToSql(List<ReplStaff> data)
        {
            // The exception from the last failed attempt reaches Replicate and is wrapped there.
            for (int counter = 1; counter <= sqlRetryCounter; counter++)
            {
                try
                {
                    importRepository.Save(data);

                    break;
                }
                catch (Exception e)
                {
                    if (counter == sqlRetryCounter)
                        throw e;

                    continue;
                }
            }
        }

        internal void DeleteAll()
        {
            importRepository.DeleteAll();
        }
    }
}
