/*
 * Copies extended variant values for one store from the replication service into the local import
 * store, one key-ordered batch at a time. Replicate reads the last DataSync record to choose the
 * update type and the starting key, and it wipes local data only on a first-ever run. It then
 * loops: ReplicateExtVariantValues fetches a batch and maps it to ExtendedVariant, SaveToSql
 * writes it, and SaveToDataSync records progress. lastRecordKey and recordsRemaining go by ref, so
 * each fetch moves the cursor that the next pass starts from.
 */
using System.Collections.Generic;
using System.Linq;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Base;
using System.Xml;
using System;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class ExtendedVariantValuesReplication : BaseReplication, IExtendedVariantValuesReplication
    {
        private ExtendedVariantValuesImportRepository importRepository;

        public ExtendedVariantValuesReplication()
        {
            importRepository = new ExtendedVariantValuesImportRepository();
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
                // A null record means this data set was never replicated. A record without
                // InitialReplicationDone means an initial load stopped partway, so the run stays
                // InfoOnly and resumes from the saved key.
                DataSync lastReplication = LastDataSync(DataSyncCode.ExtendedVariantValuesRepl);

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
                    // The wipe runs only on the first pass of a run with no DataSync record, so a
                    // resumed initial load keeps the rows it already saved.
                    if (dataUpdateType == DataUpdateType.InfoOnly && loopCounter == 0 && lastReplication == null)
                    {
                        DeleteAll();
                    }

                    var extendedVariants = ReplicateExtVariantValues(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(extendedVariants);

                    totalCountReplicated += extendedVariants.Count();
                    // TotalCount is set from the first batch only. For example, 100 rows returned
                    // with 250 remaining gives 350, and later batches only raise
                    // totalCountReplicated toward that figure.
                    if (TotalCount == 0)
                    {
                        TotalCount = extendedVariants.Count() + recordsRemaining;
                    }

                    // Progress is saved after every batch, so an interrupted run restarts from
                    // this key. The flag turns true once the service reports nothing remaining.
                    SaveToDataSync(DataSyncCode.ExtendedVariantValuesRepl, totalCountReplicated, TotalCount, lastRecordKey, dataUpdateType, (recordsRemaining == 0));
                    
                    loopCounter++;
                }
                while (recordsRemaining > 0 && loopCounter < 500);

                // Records still remaining after 500 passes fail the run with a batch-limit error
                // instead of ending it as if it were complete.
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
                // Other errors are logged with the inputs and the update type reached so far. An
                // InventoryException, including the batch-limit one, is rethrown as it is, and
                // anything else is wrapped with this replication's error code.
                string keysUsed = string.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("ExtendedVariantValuesReplication.Replicate", keysUsed, ex);

                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ExtendedVariantValuesReplicationError, ex);
                }
            }

        }

        private List<ExtendedVariant> ReplicateExtVariantValues(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // The service flag is true only for InfoOnly, which is the type in use until the
            // initial replication is marked done. The document key is always sent empty.
            var fullReplication = dataUpdateType == DataUpdateType.InfoOnly ? true : false;
            var lastDocumentKey = "";
            List<ExtendedVariant> extendedVariants = new List<ExtendedVariant>();

            // An XmlException ends the fetch with no retry. Any other exception repeats the same
            // call up to retryCounter times and is rethrown on the last attempt.
            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    ReplExtendedVariantValuesResponse response = replicationRepository.ReplInvExtendedVariantValues(storeId, batchSize, fullReplication, lastRecordKey, lastDocumentKey);
                    recordsRemaining = response.RecordsRemaining;

                    // On the final batch the cursor becomes MaxKey instead of LastKey, and that is
                    // the key stored for the next run.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }
                    foreach (var extendedVariantValue in response.ExtendedVariantValue)
                    {
                        var extendedVariant = new ExtendedVariant();
                        extendedVariant.Code = extendedVariantValue.Code;
                        extendedVariant.Dimension = extendedVariantValue.Dimensions;
                        extendedVariant.FrameworkCode = extendedVariantValue.FrameworkCode;
                        extendedVariant.ItemId = extendedVariantValue.ItemId;
                        extendedVariant.LogicalOrder = extendedVariantValue.LogicalOrder;
                        extendedVariant.Value = extendedVariantValue.Value;
                        extendedVariants.Add(extendedVariant);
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
            // An empty batch ends the Replicate loop even when the service still reports records
            // remaining, so the loop cannot spin on batches that return nothing.
            if (extendedVariants.Count == 0)
            {
                recordsRemaining = 0;
            }

            return extendedVariants;
        }

        private void SaveToSql(List<ExtendedVariant> data)
        {
            // The same list is saved again up to sqlRetryCounter times, and the last failure is
            // rethrown. The break exits after the first success.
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
