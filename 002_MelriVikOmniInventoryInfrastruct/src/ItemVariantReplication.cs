/*
 * Copies item variant registrations for one store from the replication service into the local
 * variant registration import store in key-ordered batches. Replicate reads the variant DataSync
 * record to choose the update type and the starting key, and it wipes local rows only when no
 * record exists. It then repeats fetch, save and progress record: ReplicateItemVariants returns a
 * batch and moves the cursor by ref, SaveToSql writes the batch, and SaveToDataSync persists the
 * cursor and the counts. Errors are logged once and surfaced as InventoryException.
 */
using System.Collections.Generic;
using System.Linq;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Base;
using System.Xml;
using System;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class ItemVariantReplication : BaseReplication, IItemVariantReplication
    {
        private ItemVariantRegistrationsImportRepository importRepository;

        public ItemVariantReplication()
        {
            importRepository = new ItemVariantRegistrationsImportRepository();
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
                // Without a record the run starts as InfoOnly from an empty key. A record supplies
                // the resume key, and once its initial load is done the run becomes Full.
                DataSync lastReplication = LastDataSync(DataSyncCode.ItemVariantRegistrationRepl);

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
                    // The table is wiped only at the very start of a never-recorded run, so a
                    // resumed initial load adds to the rows already saved.
                    if (dataUpdateType == DataUpdateType.InfoOnly && loopCounter == 0 && lastReplication == null)
                    {
                        DeleteAll();
                    }

                    var variantRegistrations = ReplicateItemVariants(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(variantRegistrations);

                    totalCountReplicated += variantRegistrations.Count();
                    // The first batch fixes the total. For example, 300 registrations returned
                    // with 0 remaining gives 300 and a single pass.
                    if (TotalCount == 0)
                    {
                        TotalCount = variantRegistrations.Count() + recordsRemaining;
                    }

                    // Each pass stores the cursor after its rows are saved, so a restart continues
                    // from the next unsaved batch.
                    SaveToDataSync(DataSyncCode.ItemVariantRegistrationRepl, totalCountReplicated, TotalCount, lastRecordKey, dataUpdateType, (recordsRemaining == 0));
                    
                    loopCounter++;
                }
                while (recordsRemaining > 0 && loopCounter < 500);//We will upperbound the loop to prevent infinite loops

                // The run fails with a batch-limit error if 500 passes still leave records
                // remaining.
                if (recordsRemaining > 0 && loopCounter >= 500)
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationBatchLimit, null);
                }
            }
            catch (LSOmniException)
            {
                // An LSOmniException skips logging and propagates unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Other errors are logged with the inputs. An InventoryException is rethrown, and
                // anything else is wrapped as ItemVariantReplicationError.
                string keysUsed = string.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("ItemVariantReplication.Replicate", keysUsed, ex);

                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ItemVariantReplicationError, ex);
                }
            }
        }

        private List<ReplItemVariantRegistration> ReplicateItemVariants(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // The service flag is true only while the update type is InfoOnly, and the document
            // key is always empty.
            var fullReplication = dataUpdateType == DataUpdateType.InfoOnly ? true : false;
            var lastDocumentKey = "";
            List<ReplItemVariantRegistration> variantRegistrations = new List<ReplItemVariantRegistration>();

            // An XmlException aborts at once. Other exceptions repeat the request, up to
            // retryCounter attempts in all, before they propagate.
            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    ReplItemVariantRegistrationResponse response = replicationRepository.ReplInvItemVariantRegistration(storeId, batchSize, fullReplication, lastRecordKey, lastDocumentKey);
                    recordsRemaining = response.RecordsRemaining;

                    // MaxKey is kept on the last batch and LastKey between batches.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    variantRegistrations.AddRange(response.ItemVariantRegistrations);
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
            // An empty batch sets the remaining count to zero so that Replicate stops looping.
            if (variantRegistrations.Count == 0)
            {
                recordsRemaining = 0;
            }

            return variantRegistrations;
        }

        private void SaveToSql(List<ReplItemVariantRegistration> data)
        {
            // On failure the same list is saved again, up to sqlRetryCounter attempts, and the
            // final error is rethrown.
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
