/*
 * Replicates customer records from the service into the local SQLite import store, one batch per
 * service call, with a DataSync checkpoint after each batch so an interrupted run can resume.
 * Replicate picks ALL or NEW from the last checkpoint and repeats fetch, save and checkpoint until
 * nothing remains or 500 passes are used. ReplicateCustomers handles one call with retries and
 * advances the key by reference, and SaveToSql stores the batch. The customer request is scoped by
 * store only.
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
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    internal class CustomerReplication : BaseReplication, ICustomerReplication
    {
        CustomerImportRepository importRepository;

        public CustomerReplication()
        {
            importRepository = new CustomerImportRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize)
        {
            DataUpdateType dataUpdateType = DataUpdateType.ALL;
            string lastKey = "";
            int recordsRemaining = 0;
            int loop = 0;
            TotalCount = 0;
            int count = 0;

            try
            {
                DataSync ds = LastDataSync(DataSyncCode.Customer);
                if (ds != null)
                {
                    // After a completed full pass only NEW runs follow. Until then ALL is kept and
                    // restarted from the saved key.
                    if (ds.InitialReplicationDone == true)
                    {
                        dataUpdateType = DataUpdateType.NEW;
                    }

                    lastKey = ds.LastRecordKey;
                }

                do
                {
                    // Only a missing checkpoint triggers the wipe, and only on the first pass, so
                    // batches saved by this run are never removed.
                    if (dataUpdateType == DataUpdateType.ALL && loop == 0 && ds == null)
                    {
                        DeleteAll();
                    }

                    List<ReplCustomer> data = ReplicateCustomers(dataUpdateType, storeId, batchSize, ref lastKey, ref recordsRemaining);
                    SaveToSql(data);

                    // This is a running total for this call only. It starts at 0 even when
                    // resuming, so it counts only what this run fetched.
                    count = count + data.Count();

                    if (TotalCount == 0)
                    {
                        // For example, a first batch of 50 with 0 remaining gives TotalCount 50
                        // and count 50, and the checkpoint below is saved as done.
                        TotalCount = data.Count() + recordsRemaining;
                    }

                    SaveToDataSync(DataSyncCode.Customer, count, TotalCount, lastKey, dataUpdateType, (recordsRemaining == 0));
                    loop++;
                }
                while (recordsRemaining > 0 && loop < 500);

                if (recordsRemaining > 0 && loop >= 500)
                {
                    throw new InventoryException(InventoryErrorCode.tooManyIterations);
                }
            }
            catch (LSOmniException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The error is logged before wrapping, so the stored entry keeps the original
                // exception and its inner message.
                string message = String.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("CustomerReplication.Replicate", message, ex);
                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationCustomerError, ex);
                }
            }
        }

        private List<ReplCustomer> ReplicateCustomers(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // The mode becomes the full-replication flag, and the device id sent is always empty.
            bool fullReplication = (dataUpdateType == DataUpdateType.ALL) ? true : false;
            string deviceId = "";

            List<ReplCustomer> data = new List<ReplCustomer>();

            // Three attempts are made; an XmlException stops retrying at once.
            for (int retry = 1; retry <= retryCounter; retry++)
            {
                try
                {
                    ReplCustomerResponse response = replicationRepository.ReplicateCustomer(storeId, batchSize, fullReplication, lastRecordKey, deviceId);

                    recordsRemaining = response.RecordsRemaining;
                    // MaxKey is used on the final batch and LastKey otherwise. This value ends up
                    // in the checkpoint and becomes the next run's start key.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    data.AddRange(response.Customers);
                    break;
                }
                catch (XmlException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    if (retry == retryCounter)
                    {
                        throw ex;
                    }
                }
            }

            // An empty response ends the loop regardless of RecordsRemaining.
            if (data.Count == 0)
            {
                recordsRemaining = 0;
            }

            return data;
        }

        private void SaveToSql(List<ReplCustomer> data)
        {
            // Two attempts are made at the local save before the error goes up.
            for (int retry = 1; retry <= sqlRetryCounter; retry++) 
            {
                try
                {
                    importRepository.Save(data);
                    break;
                }
                catch (Exception ex)
                {
                    if (retry == sqlRetryCounter)
                    {
                        throw ex;
                    }
                }
            }
        }

        internal void DeleteAll()
        {
            importRepository.DeleteAll();
        }
    }
}
