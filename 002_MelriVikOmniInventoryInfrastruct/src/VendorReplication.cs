/*
 * Pulls vendor master data from the replication endpoint in batches and stores it locally,
 * resuming from the key kept in the vendor data-sync record. Replicate reads that record to choose
 * a full or incremental pull and its start key, then loops. ReplicateVendors fetches one batch and
 * updates the key and the remaining count by reference, SaveToSql stores the batch, and
 * SaveToDataSync records progress after each batch. The loop stops when nothing remains, and a
 * backlog that still has records after 500 batches becomes an InventoryException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    internal class VendorReplication : BaseReplication, IVendorReplication
    {
        private VendorImportRepository importRepository;

        public VendorReplication()
        {
            importRepository = new VendorImportRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize)
        {
            var dataUpdateType = DataUpdateType.LastKeyOnly;
            string lastRecordKey = "";
            int recordsRemaining = 0;
            int batchCounter = 0;
            TotalCount = 0;
            int counter = 0;

            try
            {
                var dataSync = LastDataSync(DataSyncCode.MasterDataVendor);
                // Only a finished initial replication switches to incremental updates; an
                // unfinished one stays in full mode but still resumes from the stored key read
                // below.
                if (dataSync != null && dataSync.InitialReplicationDone)
                {
                    dataUpdateType = DataUpdateType.KeyAndRecordsRemaining;
                }
                if (dataSync != null)
                {
                    lastRecordKey = dataSync.LastRecordKey;
                }

                do
                {
                    // Clears the stored vendors only on the first pass of a run that has no sync
                    // record at all. A full replication whose record is not yet marked done
                    // therefore resumes from its key and keeps the rows it already saved.
                    if (dataUpdateType == DataUpdateType.LastKeyOnly && batchCounter == 0 && dataSync == null)
                    {
                        DeleteAll();
                    }

                    var data = ReplicateVendors(dataUpdateType, batchSize, ref lastRecordKey, ref recordsRemaining);

                    SaveToSql(data);
                    counter += data.Count();

                    // Set from the first batch that returns rows: 100 vendors with 250 remaining
                    // give a total of 350, while later batches only add to counter.
                    if (TotalCount == 0)
                    {
                        TotalCount = data.Count() + recordsRemaining;
                    }

                    // Written is cumulative across batches, and the last argument is true only on
                    // the batch that leaves nothing remaining.
                    SaveToDataSync(DataSyncCode.MasterDataVendor,
                                   counter,    // Written
                                   TotalCount,
                                   lastRecordKey,
                                   dataUpdateType,
                                   recordsRemaining == 0);

                    batchCounter++;
                } while (recordsRemaining > 0 && batchCounter < 500);

                if (recordsRemaining > 0 && batchCounter >= 500)
                {
                    // If we've looped, then something's wrong on the backend.
                    throw new InventoryException(InventoryErrorCode.ReplicationInfiniteLoop);
                }
            }
            catch (DordaViaException)
            {
                throw;
            }
            catch (Exception exc)
            {
                // dataUpdateType is logged so the entry shows whether the failed run was full or
                // incremental.
                var param = string.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("VendorReplication.Replicate", param, exc);
                if (exc is InventoryException)
                {
                    throw exc;
                }
                throw new InventoryException(InventoryErrorCode.ReplicationEndpointVendorFailure, exc);
            }
        }

        /// <summary>
        /// Communicates with the Replication endpoint and returns a filled list of Vendors.
        /// </summary>
        /// <param name="dataUpdateType"></param>
        /// <param name="batchSize"></param>
        /// <param name="lastRecordKey"></param>
        /// <param name="recordsRemaining"></param>
        /// <returns></returns>
        private List<ReplVendor> ReplicateVendors(DataUpdateType dataUpdateType, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            var fullReplication = dataUpdateType == DataUpdateType.LastKeyOnly;
            var storeId = "";

            var vendors = new List<ReplVendor>();

            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    // fullReplication is true only for LastKeyOnly. The key and the remaining
                    // count are written back only after the call returns, so an attempt that
                    // throws here retries with the same key.
                    var replicationResult = replicationRepository.ReplInvVendors(batchSize, fullReplication, lastRecordKey, storeId);
                    recordsRemaining = replicationResult.RecordsRemaining;
                    // When nothing is left, the endpoint's MaxKey is kept so the next run starts
                    // after the highest key; otherwise this batch's LastKey is where the next
                    // batch continues.
                    if (recordsRemaining == 0)      //values dont match if not found
                    {
                        lastRecordKey = replicationResult.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = replicationResult.LastKey;
                    }
                    vendors.AddRange(replicationResult.Vendors);
                }
                catch (XmlException xExc)
                {
                    throw xExc;           // This type of exception indicates malformed response and retrying makes no sense
                }
                catch (Exception exc)
                {
                    if (i == retryCounter)
                    {
                        throw exc;
                    }
                    continue;
                }
                break;
            }

            // An empty batch ends the caller's loop even if the endpoint still reports records
            // remaining, so the loop cannot spin on a backlog it cannot fetch.
            if (vendors.Count == 0)
            {
                recordsRemaining = 0;
            }
            return vendors;
        }

        private void SaveToSql(List<ReplVendor> data)
        {
            // Retries the whole batch save up to sqlRetryCounter times and rethrows the last
            // failure.
            for (int i = 1; i <= sqlRetryCounter; i++)
            {
                try
                {
                    importRepository.Save(data);
                }
                catch (Exception exc)
                {
                    if (i == sqlRetryCounter)
                    {
                        throw exc;
                    }
                    continue;
                }
                break;
            }
        }

        internal void DeleteAll()
        {
            importRepository.DeleteAll();
        }
    }
}
