/*
 * Fetches the store list for a store and terminal from the replication service and replaces the
 * local store table with it. Replicate gets the list through ReplicateStores, which retries the
 * call. On the first pass it clears the table, saves the rows through SaveToSql, which maps each
 * ReplStore to a Store, and writes a Full Stores sync record with the row count. Failures other
 * than DordaViaException are logged with the store, terminal and device ids and come out as
 * InventoryException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class StoreReplication : BaseReplication, IStoreReplication
    {
        readonly StoreImportRepository importRepository;

        public StoreReplication()
        {
            importRepository = new StoreImportRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize, string mobileDeviceId)
        {
            int runCounter = 0;
            int recordsRemaining = 0;

            TotalCount = 0;

            try
            {
                do
                {
                    // The fetch runs before DeleteAll, so a service failure leaves the stored rows
                    // in place.
                    List<ReplStore> stores = ReplicateStores(storeId, terminalId, mobileDeviceId);

                    if (runCounter == 0)
                        TotalCount = stores.Count;

                    if (runCounter == 0)
                        DeleteAll();


                    SaveToSql(stores);
                    // Count and total are both the list size, so 3 stores are recorded as 3 of 3,
                    // with an empty record key.
                    SaveToDataSync(DataSyncCode.Stores, stores.Count, TotalCount, "", DataUpdateType.Full);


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
                string msg = String.Format("storeId: {0} terminalId: {1} mobileDeviceId: {2}", storeId, terminalId, mobileDeviceId);
                SaveToLog("StoreReplication.Replicate", msg, ex);

                if (ex is InventoryException)
                    throw ex;
                // Errors that are not InventoryException become CanNotLocateFirstStoreID, with the
                // original kept as the inner exception.
                throw new InventoryException(InventoryErrorCode.CanNotLocateFirstStoreID, ex);
            }
        }

        List<ReplStore> ReplicateStores(string storeId, string terminalId, string mobileDeviceId)
        {
            List<ReplStore> stores = new List<ReplStore>();

            // Retries the call up to retryCounter times, except that an XmlException is rethrown
            // the first time it occurs.
            for (int counter = 1; counter <= retryCounter; counter++)
            {
                try
                {
                    ReplStoreResponse storeResponse = replicationRepository.ReplInvStores(storeId, terminalId);
                    stores.AddRange(storeResponse.Stores);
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

            return stores;
        }

        void SaveToSql(List<ReplStore> sdata)
        {
            // Only Id and Name (as Description) are copied. The mapping runs once, before the
            // retry loop, so every attempt saves the same list.
            List<Store> data = new List<Store>();
            foreach (ReplStore tmp in sdata)
            {
                Store store = new Store();
                store.Id = tmp.Id;
                store.Description = tmp.Name;    
                data.Add(store);
            }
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
