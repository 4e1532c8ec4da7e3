/*
 * Copies barcode mask records from the replication service into the local SQLite import store in
 * key-ordered batches, and keeps a checkpoint so a run can resume. Replicate reads the saved
 * DataSync row for this data set to choose full or incremental mode and the start key. It then
 * loops: ReplicateBarCodeMasks fetches one batch and moves the key forward, SaveToSql stores it,
 * and SaveToDataSync records progress after each batch. Failures other than LSOmniException are
 * logged and rethrown as InventoryException.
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
    internal class BarcodeMaskReplication : BaseReplication, IBarcodeReplication
    {
        BarcodeMaskImportRepository importRepository;

        public BarcodeMaskReplication()
        {
            importRepository = new BarcodeMaskImportRepository();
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
                // No row means a first-ever run in ALL mode. A row whose InitialReplicationDone is
                // false keeps ALL mode but resumes from its saved key.
                DataSync ds = LastDataSync(DataSyncCode.BarcodeMask);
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
                    // The local table is emptied only before the first batch of a first-ever run,
                    // so a resumed full run keeps what it already saved.
                    if (dataUpdateType == DataUpdateType.ALL && loop == 0 && ds == null)
                    {
                        DeleteAll();
                    }

                    List<ReplBarcodeMask> data = ReplicateBarCodeMasks(dataUpdateType, storeId, terminalId, batchSize, ref lastKey, ref recordsRemaining);
                    SaveToSql(data);

                    count = count + data.Count();

                    // TotalCount is fixed from the first batch: 100 records returned with 250
                    // remaining gives 350, while count grows to 100, 200, 300 and then 350 over
                    // later batches.
                    if (TotalCount == 0)
                    {
                        TotalCount = data.Count() + recordsRemaining;
                    }

                    // Progress is saved after every batch so an interrupted run restarts from
                    // lastKey. The last argument marks initial replication done once nothing
                    // remains.
                    SaveToDataSync(DataSyncCode.BarcodeMask, count, TotalCount, lastKey, dataUpdateType, (recordsRemaining == 0));


                    loop++;
                }
                while (recordsRemaining > 0 && loop < 500);

                // The loop stops after 500 batches. With batchSize 100 that is 50,000 records, and
                // anything still left raises this error.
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
                string message = String.Format("dataUpdateType: {0} storeId: {1} terminalId: {2} - Exception message: {3}",
                                                dataUpdateType.ToString(), storeId, terminalId, ex.Message);
                SaveToLog("BarcodeMaskReplication.Replicate", message, ex);
                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationBarcodeMaskError, ex);
                }
            }
        }

        private List<ReplBarcodeMask> ReplicateBarCodeMasks(DataUpdateType dataUpdateType, string storeId, string terminalId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            // ALL sends fullReplication true and NEW sends false. The device id sent is always
            // empty.
            bool fullReplication = (dataUpdateType == DataUpdateType.ALL) ? true : false;
            string deviceId = "";

            List<ReplBarcodeMask> data = new List<ReplBarcodeMask>();

            // Up to retryCounter attempts are made (3, set in BaseReplication). An XmlException is
            // rethrown at once; other errors are rethrown only after the last attempt.
            for (int retry = 1; retry <= retryCounter; retry++)
            {
                try
                {
                    ReplBarcodeMaskResponse response = replicationRepository.ReplInvBarcodeMasks(storeId, terminalId, batchSize, fullReplication, lastRecordKey, deviceId);

                    recordsRemaining = response.RecordsRemaining;
                    // With nothing left, the response's MaxKey becomes the checkpoint. Otherwise
                    // LastKey is kept, the position where the next batch continues.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    data.AddRange(response.BarcodeMasks);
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

            // An empty batch forces recordsRemaining to 0, so Replicate's loop ends even if the
            // service still reports records left.
            if (data.Count == 0)
            {
                recordsRemaining = 0;
            }

            return data;
        }

        private void SaveToSql(List<ReplBarcodeMask> data)
        {
            // Two attempts are made (sqlRetryCounter). The second failure propagates to Replicate,
            // which logs and wraps it.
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
