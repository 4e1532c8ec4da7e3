/*
 * Copies inventory masks for one store from the replication service into local storage, together
 * with the counting areas each mask carries. Replicate picks the update type and starting key from
 * the mask DataSync record, and it clears both local tables on a first-ever run. It then pages
 * through batches: ReplicateInventoryMasks fetches one batch, SaveToSql writes the masks and then
 * their areas, and SaveToDataSync records the cursor and the counts. The cursor and the remaining
 * count are shared by ref between the loop and the fetch.
 */
using System.Collections.Generic;
using System.Linq;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Base;
using System.Xml;
using System;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class InventoryMaskReplication : BaseReplication, IInventoryMaskReplication
    {
        private InventoryMasksImportRepository importRepository;
        /// <summary>
        /// Holds the counting areas that are nested inside each mask. It is written after the masks
        /// and cleared along with them.
        /// </summary>
        private CountingAreaImportRepository importAreaRepository;

        public InventoryMaskReplication()
        {
            importRepository = new InventoryMasksImportRepository();
            importAreaRepository = new CountingAreaImportRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize)
        {
            DataUpdateType dataUpdateType = DataUpdateType.InfoOnly;
            string lastRecordKey = "";
            int recordsRemaining = 0;
            int loopCounter = 0;
            TotalCount = 0;
            int totalCountReplicated = 0;

            try
            {
                // Without a record the run is a fresh InfoOnly load from an empty key. With a
                // record whose initial load is done, the run switches to Full and continues from
                // the stored key.
                DataSync lastReplication = LastDataSync(DataSyncCode.MaskRepl);

                if (lastReplication != null && lastReplication.InitialReplicationDone)
                {
                    dataUpdateType = DataUpdateType.Full;
                }
                if (lastReplication != null)
                {
                    lastRecordKey = lastReplication.LastRecordKey;
                }

                do
                {
                    // The local data is cleared once, before the first batch of a run that has
                    // never been recorded. A partly finished initial load is resumed instead of
                    // restarted.
                    if (dataUpdateType == DataUpdateType.InfoOnly && loopCounter == 0 && lastReplication == null)
                    {
                        DeleteAll();
                    }

                    var masks = ReplicateInventoryMasks(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(masks);

                    totalCountReplicated += masks.Count();

                    // The expected total is fixed on the first pass. For example, 40 masks with 0
                    // remaining gives 40, and the loop then stops after that single pass.
                    if (TotalCount == 0)
                    {
                        TotalCount = masks.Count() + recordsRemaining;
                    }

                    // The completion flag passed here is true only when this batch drained the
                    // source.
                    SaveToDataSync(DataSyncCode.MaskRepl, totalCountReplicated, TotalCount, lastRecordKey, dataUpdateType, (recordsRemaining == 0));

                    loopCounter++;
                }
                while (recordsRemaining > 0 && loopCounter < 500);//We will upperbound the loop to prevent infinite loops

                // This is only reached when 500 passes left records behind, and it turns that case
                // into a batch-limit error.
                if (recordsRemaining > 0 && loopCounter >= 500)
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationBatchLimit, null);
                }
            }
            catch (LSOmniException)
            {
                // An LSOmniException is rethrown without being logged or wrapped.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error is logged with the store, the terminal and the update type. An
                // InventoryException keeps its own code, and any other exception becomes
                // MaskReplicationError.
                string keysUsed = string.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("MaskReplication.Replicate", keysUsed, ex);

                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.MaskReplicationError, ex);
                }
            }


        }

        private List<ReplInvMask> ReplicateInventoryMasks(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // This flag is true only while the update type is still InfoOnly.
            var fullReplication = dataUpdateType == DataUpdateType.InfoOnly ? true : false;
            var lastDocumentKey = "";
            List<ReplInvMask> masks = new List<ReplInvMask>();

            // An XmlException is rethrown at once. Other exceptions cause the same request to be
            // repeated, up to retryCounter attempts in all.
            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    ReplInvMaskResponse response = replicationRepository.ReplInvMasks(storeId, batchSize, fullReplication, lastRecordKey, lastDocumentKey);
                    recordsRemaining = response.RecordsRemaining;

                    // The last batch stores MaxKey as the cursor, and earlier batches store
                    // LastKey.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    masks.AddRange(response.Masks);
                }
                catch (XmlException xmlEx)
                {
                    throw xmlEx;
                }
                catch (Exception ex)
                {
                    if (i == retryCounter)
                        throw ex;
                    else
                        continue;
                }
                break;
            }
            // Zeroing the remaining count on an empty batch guarantees that the caller's loop
            // ends.
            if (masks.Count == 0)
            {
                recordsRemaining = 0;
            }

            return masks;
        }

        private void SaveToSql(List<ReplInvMask> data)
        {
            // A failure anywhere in the mask or area writes repeats the whole sequence, masks
            // first, up to sqlRetryCounter times.
            for (int i = 1; i <= sqlRetryCounter; i++)
            {
                try
                {
                    importRepository.Save(data);
                    // The flag is true only for the first mask in this batch that has areas. For
                    // example, with masks A (no areas), B (2) and C (3), B is saved with true and
                    // C with false. A retry starts again with true.
                    bool first = true;

                    foreach (var mask in data)
                    {
                        if (mask.CountAreas.Count > 0)
                        {
                            importAreaRepository.Save(mask.CountAreas, first);
                            first = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if(i == sqlRetryCounter)
                        throw ex;
                    else
                        continue;
                }
                break;
            }
        }

        /// <summary>
        /// Both tables are cleared, so no areas remain from masks that were removed.
        /// </summary>
        internal void DeleteAll()
        {
            importRepository.DeleteAll();
            importAreaRepository.DeleteAll();
        }
    }
}
