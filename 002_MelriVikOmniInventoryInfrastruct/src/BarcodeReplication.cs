/*
 * Downloads barcode records from the replication service and saves them to the local SQLite import
 * store in batches, recording a DataSync checkpoint after each batch. Replicate chooses full or
 * incremental mode from the last checkpoint and loops over batches. ReplicateBarCodes makes one
 * retried service call and moves the key forward by reference, and SaveToSql writes the batch with
 * its own retries. The barcode request sends only the store id; terminalId appears only in the log
 * message.
 */
using System;
using System.Collections.Generic;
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
    internal class BarcodeReplication : BaseReplication, IBarcodeReplication
    {
        BarcodeImportRepository importRepository;

        public BarcodeReplication()
        {
            importRepository = new BarcodeImportRepository();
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
                // The checkpoint row decides everything below. If it is absent, this is a
                // first-ever full run with a wipe; if present, it supplies the key to resume from.
                DataSync ds = LastDataSync(DataSyncCode.BarCode);
                if (ds != null)
                {
                    if (ds.InitialReplicationDone == true)
                    {
                        dataUpdateType = DataUpdateType.NEW;
                    }

                    lastKey = ds.LastRecordKey;
                }

                do
                {
                    if (dataUpdateType == DataUpdateType.ALL && loop == 0 && ds == null)
                    {
                        DeleteAll();
                    }

                    // terminalId is not passed, so the batch is fetched for the store only.
                    List<ReplBarcode> data = ReplicateBarCodes(dataUpdateType, storeId, batchSize, ref lastKey, ref recordsRemaining);
                    SaveToSql(data);

                    count = count + data.Count;

                    if (TotalCount == 0)
                    {
                        // The value is the first batch size plus the remaining figure, and it
                        // stays fixed for the rest of this call.
                        TotalCount = data.Count + recordsRemaining;
                    }

                    // count and TotalCount are stored after every pass, so a checkpoint such as
                    // 300 of 350, with its key, exists before the next batch is requested.
                    SaveToDataSync(DataSyncCode.BarCode, count, TotalCount, lastKey, dataUpdateType, (recordsRemaining == 0));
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
                // This message holds only the mode and ids; the exception details reach the log
                // through the ex argument.
                string message = String.Format("dataUpdateType: {0} storeId: {1} terminalId: {2}", dataUpdateType.ToString(), storeId, terminalId);
                SaveToLog("BarcodeReplication.Replicate", message, ex);
                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationBarcodeError, ex);
                }
            }
        }

        private List<ReplBarcode> ReplicateBarCodes(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // fullReplication is true only in ALL mode, and the device id is always sent empty.
            bool fullReplication = (dataUpdateType == DataUpdateType.ALL) ? true : false;
            string deviceId = "";

            List<ReplBarcode> data = new List<ReplBarcode>();

            for (int retry = 1; retry <= retryCounter; retry++)
            {
                try
                {
                    // lastRecordKey is read here and overwritten only after a successful response,
                    // so every retry asks for the same batch.
                    ReplBarcodeResponse response = replicationRepository.ReplInvBarcodes(storeId, batchSize, fullReplication, lastRecordKey, deviceId);

                    recordsRemaining = response.RecordsRemaining;
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    data.AddRange(response.Barcodes);
                    break;
                }
                catch (XmlException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // Other failures are retried until the third attempt, whose exception goes up
                    // to Replicate.
                    if (retry == retryCounter)
                    {
                        throw ex;
                    }
                }
            }

            // Zero records returned ends the outer loop, even when the response reported records
            // remaining.
            if (data.Count == 0)
            {
                recordsRemaining = 0;
            }

            return data;
        }

        private void SaveToSql(List<ReplBarcode> data)
        {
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

        /// <summary>
        /// Empties the barcode import store. Replicate calls it only when no checkpoint exists.
        /// </summary>
        internal void DeleteAll()
        {
            importRepository.DeleteAll();
        }
    }
}
