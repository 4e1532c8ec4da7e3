/*
 * Downloads a store's prices from the replication service in batches and saves them to the local
 * price table, either as a full load or as a delta from the last stored key. Replicate takes the
 * mode and starting key from the last ReplPrices sync record. It then repeats fetch, save and sync
 * bookkeeping until the service reports no records remaining or 500 batches have run.
 * ReplicatePrices passes the key and remaining count back through ref parameters, and both the
 * fetch and the save retry failed attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class PriceReplication : BaseReplication
    {
        readonly PriceImportRepository importRepository;

        public PriceReplication()
        {
            importRepository = new PriceImportRepository();
        }

        public void Replicate(string storeId, int batchSize)
        {
            DataUpdateType dataUpdateType = DataUpdateType.Full;
            string lastRecordKey = "";
            int recordsRemaining = 0;
            int runCounter = 0;

            TotalCount = 0;
            int syncCount = 0;

            try
            {
                // A null sync record leads to a Full load with the table cleared first.
                // InitialReplicationDone selects Delta. Otherwise the run is Full and continues
                // from the stored key without clearing.
                DataSync lastDataSync = LastDataSync(DataSyncCode.ReplPrices);
                if (lastDataSync != null)
                {
                    if (lastDataSync.InitialReplicationDone)
                        dataUpdateType = DataUpdateType.Delta;
                }

                if (lastDataSync != null)
                    lastRecordKey = lastDataSync.LastRecordKey;

                do
                {
                    if (dataUpdateType == DataUpdateType.Full && runCounter == 0 && lastDataSync == null)
                        DeleteAll();

                    List<ReplPrice> replPrices = ReplicatePrices(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(replPrices);
                    syncCount += replPrices.Count();

                    // For example, a first batch of 500 prices with 1200 remaining sets TotalCount
                    // to 1700. Later batches only add to syncCount.
                    if (TotalCount == 0)
                        TotalCount = replPrices.Count() + recordsRemaining;

                    SaveToDataSync(DataSyncCode.ReplPrices, syncCount, TotalCount, lastRecordKey, dataUpdateType, recordsRemaining == 0);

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
                // Unlike the other replications, this message also includes the exception message.
                // storeId is the only id logged, because no terminal id is passed in.
                string msg = String.Format("dataUpdateType: {0} storeId: {1} - Exception message: {2}", dataUpdateType.ToString(), storeId, ex.Message);
                SaveToLog("PriceReplication.Replicate", msg, ex);

                if (ex is InventoryException)
                    throw ex;
                throw new InventoryException(InventoryErrorCode.CanNotLocatePrice, ex);
            }
        }

        List<ReplPrice> ReplicatePrices(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            bool fullReplication = dataUpdateType == DataUpdateType.Full;
            string serverCountDevice = "";

            List<ReplPrice> replPrices = new List<ReplPrice>();

            // An XmlException fails at once. Other errors are retried until attempt retryCounter,
            // whose exception goes to Replicate's catch.
            for (int counter = 1; counter <= retryCounter; counter++)
            {
                try
                {
                    ReplPriceResponse priceResponse = replicationRepository.ReplicatePrice(storeId, batchSize, fullReplication, lastRecordKey, serverCountDevice);
                    recordsRemaining = priceResponse.RecordsRemaining;
                    // The key saved for the final batch is MaxKey, and the next run reads it back
                    // from the sync record as its starting key.
                    if (recordsRemaining == 0)
                        lastRecordKey = priceResponse.MaxKey;
                    else
                        lastRecordKey = priceResponse.LastKey;
                    replPrices.AddRange(priceResponse.Prices);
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

            // Setting zero here on an empty batch ends Replicate's loop.
            if (replPrices.Count == 0)
                recordsRemaining = 0;

            return replPrices;
        }

        void SaveToSql(List<ReplPrice> data)
        {
            // Each attempt saves the whole batch again.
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
