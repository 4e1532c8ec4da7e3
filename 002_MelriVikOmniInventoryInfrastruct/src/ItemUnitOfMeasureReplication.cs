/*
 * Copies item units of measure for one store and terminal from the replication service into the
 * local unit-of-measure import store. Replicate resumes from the unit-of-measure DataSync record
 * and wipes local rows only on a first-ever run. It then loops over batches:
 * ReplicateItemUnitOfMeasures fetches a batch and maps each row to a UnitOfMeasureDTO, SaveToSql
 * writes the batch, and SaveToDataSync stores the cursor and the counts. Unlike the other
 * fetchers, this one also passes the terminal id to the service.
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
    class ItemUnitOfMeasureReplication : BaseReplication, IItemUnitOfMeasureReplication
    {
        private UnitOfMeasuresImportRepository importRepository;

        public ItemUnitOfMeasureReplication()
        {
            importRepository = new UnitOfMeasuresImportRepository();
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
                // A record with InitialReplicationDone switches the run to Full. Any record
                // supplies the key to resume from, and a missing record means a fresh InfoOnly run
                // from an empty key.
                DataSync lastReplication = LastDataSync(DataSyncCode.ItemUOMRepl);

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
                    // The table is cleared only on the first pass of a never-recorded run, so
                    // resuming an interrupted initial load keeps its earlier batches.
                    if (dataUpdateType == DataUpdateType.InfoOnly && loopCounter == 0 && lastReplication == null)
                    {
                        DeleteAll();
                    }

                    // terminalId reaches the service call here, while in Replicate it is otherwise
                    // used only in the log text.
                    var unitsOfMeasure = ReplicateItemUnitOfMeasures(dataUpdateType, storeId, terminalId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(unitsOfMeasure);

                    totalCountReplicated += unitsOfMeasure.Count();
                    // TotalCount is computed once, from the first batch's size plus the remaining
                    // count. For example, 200 units returned with 600 remaining gives 800.
                    if (TotalCount == 0)
                    {
                        TotalCount = unitsOfMeasure.Count() + recordsRemaining;
                    }

                    // The completion flag is true once the service reports zero remaining, and the
                    // DataSync record then holds MaxKey as its key.
                    SaveToDataSync(DataSyncCode.ItemUOMRepl, totalCountReplicated, TotalCount, lastRecordKey, dataUpdateType, (recordsRemaining == 0));
                    
                    loopCounter++;
                }
                while (recordsRemaining > 0 && loopCounter < 500);//We will upperbound the loop to prevent infinite loops

                // This is reached only when 500 passes did not exhaust the source, and it reports
                // a batch-limit error.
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
                // The log text records the inputs and the update type reached so far. An
                // InventoryException is rethrown as it is, and other errors are wrapped as
                // ItemUnitOfMeasureReplicationError.
                string keysUsed = string.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("ItemUnitOfMeasureReplication.Replicate", keysUsed, ex);

                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ItemUnitOfMeasureReplicationError, ex);
                }
            }
        }

        /// <summary>
        /// Fetches units of measure, mapping each to UnitOfMeasureDTO.
        /// </summary>
        private List<UnitOfMeasureDTO> ReplicateItemUnitOfMeasures(DataUpdateType dataUpdateType, string storeId, string terminalId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // The flag is true only while the update type is InfoOnly, and the document key is
            // always sent empty.
            var fullReplication = dataUpdateType == DataUpdateType.InfoOnly ? true : false;
            var lastDocumentKey = "";
            List<UnitOfMeasureDTO> unitsOfMeasure = new List<UnitOfMeasureDTO>();

            // An XmlException is rethrown without retry. Any other exception retries the same
            // call, and the last attempt's failure propagates.
            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    // A failed attempt's partly mapped rows are dropped before the retry.
                    unitsOfMeasure.Clear();
                    ReplItemUnitOfMeasureResponse response = replicationRepository.ReplInvItemUOM(storeId, terminalId, batchSize, fullReplication, lastRecordKey, lastDocumentKey);                        
                    recordsRemaining = response.RecordsRemaining;

                    foreach (var uom in response.ItemUnitOfMeasures)
                    {
                        UnitOfMeasureDTO unitOfMeasure = new UnitOfMeasureDTO();
                        unitOfMeasure.ItemId = uom.ItemId;
                        // The quantity per unit is stored as the text produced by its ToString.
                        unitOfMeasure.QtyPerUnitOfMeasure = uom.QtyPrUOM.ToString();
                        unitOfMeasure.UnitOfMeasureCode = uom.Code;
                        unitsOfMeasure.Add(unitOfMeasure);
                    }

                    // The key advances only once the whole batch is mapped, so a retry asks for
                    // the same batch again. The last batch sets the key to MaxKey to mark the end
                    // of this run's data.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }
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
            // An empty result zeroes the remaining count, which ends the caller's loop even when
            // the service reported more.
            if (unitsOfMeasure.Count == 0)
            {
                recordsRemaining = 0;
            }

            return unitsOfMeasure;
        }

        private void SaveToSql(List<UnitOfMeasureDTO> data)
        {
            // The batch is written again up to sqlRetryCounter times, and the loop stops after the
            // first successful save.
            for (int i = 1; i <= sqlRetryCounter; i++)
            {
                try
                {
                    importRepository.Save(data);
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

        internal void DeleteAll()
        {
            importRepository.DeleteAll();
        }
    }
}
