/*
 * Brings barcode mask segment records from the replication service into the local SQLite import
 * store batch by batch, saving a DataSync checkpoint after each batch so work can resume.
 * Replicate takes the mode and start key from the last checkpoint. ReplicateBarcodeMaskSegments
 * performs one service call with retries and advances the key by reference, and SaveToSql writes
 * the batch. Errors not of the LSOmniException type are logged, then rethrown as
 * InventoryException.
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
    internal class BarcodeMaskSegmentReplication : BaseReplication, IBarcodeReplication
    {
        BarcodeMaskSegmentImportRepository importRepository;

        public BarcodeMaskSegmentReplication()
        {
            importRepository = new BarcodeMaskSegmentImportRepository();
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
                DataSync ds = LastDataSync(DataSyncCode.BarcodeMaskSegment);
                if (ds != null)
                {
                    // Once a full pass has completed, later runs use NEW, which sends
                    // fullReplication false starting from the saved key.
                    if (ds.InitialReplicationDone == true)
                    {
                        dataUpdateType = DataUpdateType.NEW;
                    }

                    lastKey = ds.LastRecordKey;
                }

                do
                {
                    // The wipe happens only when there is no checkpoint at all. A full run that
                    // stopped part way keeps its saved rows and continues from its key.
                    if (dataUpdateType == DataUpdateType.ALL && loop == 0 && ds == null)
                    {
                        DeleteAll();
                    }

                    List<ReplBarcodeMaskSegment> data = ReplicateBarcodeMaskSegments(dataUpdateType, storeId, terminalId, batchSize, ref lastKey, ref recordsRemaining);
                    SaveToSql(data);

                    count = count + data.Count();

                    if (TotalCount == 0)
                    {
                        // TotalCount is set once, from the first batch plus what the service says
                        // remains. For example, 200 fetched and 0 remaining gives 200, and the
                        // loop ends after one pass.
                        TotalCount = data.Count() + recordsRemaining;
                    }

                    // The last argument is true only when this batch left nothing remaining, which
                    // marks the initial replication done.
                    SaveToDataSync(DataSyncCode.BarcodeMaskSegment, count, TotalCount, lastKey, dataUpdateType, (recordsRemaining == 0));


                    loop++;
                }
                while (recordsRemaining > 0 && loop < 500);

                // Reaching 500 passes with records still remaining is treated as an error rather
                // than returning with the work partly done.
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
                // The message carries the mode, store, terminal and exception text. An
                // InventoryException is rethrown as is; anything else is wrapped with the segment
                // error code.
                string message = String.Format("dataUpdateType: {0} storeId: {1} terminalId: {2} - Exception message: {3}",
                                                dataUpdateType.ToString(), storeId, terminalId, ex.Message);
                SaveToLog("BarcodeMaskSegmentReplication.Replicate", message, ex);
                if (ex is InventoryException)
                {
                    throw ex;
                }
                else
                {
                    throw new InventoryException(InventoryErrorCode.ReplicationBarcodeMaskSegmentError, ex);
                }
            }
        }

        private List<ReplBarcodeMaskSegment> ReplicateBarcodeMaskSegments(DataUpdateType dataUpdateType, string storeId, string terminalId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            bool fullReplication = (dataUpdateType == DataUpdateType.ALL) ? true : false;
            string deviceId = "";

            List<ReplBarcodeMaskSegment> data = new List<ReplBarcodeMaskSegment>();

            // Each attempt repeats the same call with the same key, because lastRecordKey is
            // assigned only after a response arrives. Three attempts are made by default.
            for (int retry = 1; retry <= retryCounter; retry++)
            {
                try
                {
                    ReplBarcodeMaskSegmentResponse response = replicationRepository.ReplInvBarcodeMaskSegments(storeId, terminalId, batchSize, fullReplication, lastRecordKey, deviceId);

                    recordsRemaining = response.RecordsRemaining;
                    // On the final batch MaxKey is kept instead of LastKey, giving the next
                    // incremental run its starting point.
                    if (recordsRemaining == 0)
                    {
                        lastRecordKey = response.MaxKey;
                    }
                    else
                    {
                        lastRecordKey = response.LastKey;
                    }

                    data.AddRange(response.BarcodeMaskSegments);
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

            // Zero records returned ends replication, whatever RecordsRemaining said, so the outer
            // loop cannot keep requesting empty batches.
            if (data.Count == 0)
            {
                recordsRemaining = 0;
            }

            return data;
        }

        private void SaveToSql(List<ReplBarcodeMaskSegment> data)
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
        /// Called only from Replicate on a first-ever run, before any batch is saved.
        /// </summary>
        internal void DeleteAll()
        {
            importRepository.DeleteAll();
        }
    }
}
