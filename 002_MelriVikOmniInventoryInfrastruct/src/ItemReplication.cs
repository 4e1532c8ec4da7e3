/*
 * Copies item records for one store from the replication service into the local item import store
 * in key-ordered batches. Replicate uses the item DataSync record to decide between InfoOnly and
 * Full and where to resume. It clears local items only on a first-ever run and then loops while
 * the service reports records remaining. In each pass ReplicateItems fetches a batch, SaveToSql
 * writes it, and SaveToDataSync stores the cursor and the counts, so a stopped run can continue
 * from the last saved batch.
 */
using System.Collections.Generic;
using System.Linq;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Base;
using System.Xml;
using System;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class ItemReplication : BaseReplication, IItemReplication
    {
        private ItemImportRepository importRepository;

        public ItemReplication()
        {
            importRepository = new ItemImportRepository();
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
                // The record from the previous run decides the update type and the starting key. A
                // missing record leaves InfoOnly and an empty key.
                DataSync lastReplication = LastDataSync(DataSyncCode.ItemRepl);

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
                    // Local items are deleted only at the start of a run with no DataSync record.
                    // A resumed initial load does not lose the rows it already imported.
                    if (dataUpdateType == DataUpdateType.InfoOnly && loopCounter == 0 && lastReplication == null)
                    {
                        DeleteAll();
                    }

                    // The fetch moves lastRecordKey and sets recordsRemaining, and the while
                    // condition below relies on both values.
                    var items = ReplicateItems(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(items);

                    totalCountReplicated += items.Count();
                    // The total comes from the first batch only. For example, 500 items returned
                    // with 1200 remaining gives 1700, and later batches only add to
                    // totalCountReplicated.
                    if (TotalCount == 0)
                    {
                        TotalCount = items.Count() + recordsRemaining;
                    }

                    // Saving after each batch makes the stored key match the data already written.
                    SaveToDataSync(DataSyncCode.ItemRepl, totalCountReplicated, TotalCount, lastRecordKey, dataUpdateType, (recordsRemaining == 0));
                    
                    loopCounter++;
                }
                while (recordsRemaining > 0 && loopCounter < 500);//We will upperbound the loop to prevent infinite loops

                // Records still remaining after 500 passes raise a batch-limit error.
                if (recordsRemaining > 0 && loopCounter >= 500)
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationBatchLimit, null);
                }
            }
            catch (LSOmniException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // An InventoryException is logged and then rethrown unchanged, while other errors
                // are wrapped as ItemReplicationError.
                string keysUsed = string.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("ItemReplication.Replicate", keysUsed, ex);

                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ItemReplicationError, ex);
                }
            }
        }

        private List<ReplItem> ReplicateItems(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // The service's full-replication flag is true only while the update type is InfoOnly,
            // and the document key is always empty.
            var fullReplication = dataUpdateType == DataUpdateType.InfoOnly ? true : false;
            var lastDocumentKey = "";
            List<ReplItem> items = new List<ReplItem>();

            // An XmlException is thrown straight out. Other failures repeat the same call until
            // retryCounter attempts have been used, and the last failure is rethrown.
            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    ReplItemResponse response = replicationRepository.ReplInvItems(storeId, batchSize, fullReplication, lastRecordKey, lastDocumentKey);
                    recordsRemaining = response.RecordsRemaining;

                    // The final batch leaves MaxKey as the cursor for the next run, and earlier
                    // batches leave LastKey for the next pass.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    items.AddRange(response.Items);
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
            // An empty batch forces the remaining count to zero so that the caller's loop exits.
            if (items.Count == 0)
            {
                recordsRemaining = 0;
            }

            return items;
        }

        private void SaveToSql(List<ReplItem> data)
        {
            // The whole batch is saved again on failure, up to sqlRetryCounter times.
            for (int i = 1; i <= sqlRetryCounter; i++)
            {
                try
                {
                    importRepository.Save(data);
                }
                catch (Exception ex)
                {
                    if (i == sqlRetryCounter)
                        throw ex;
                    else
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
