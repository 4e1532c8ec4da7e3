/*
 * Downloads inventory menus and their lines from the replication service in batches and stores
 * them locally, either as a full load or as a delta that continues from the last stored key.
 * Replicate reads the last ReplInvMenus sync record to choose the mode and starting key, then
 * loops. ReplicateInventoryMenus fetches one batch with retries and moves the key and remaining
 * count forward through its ref parameters. SaveToSql writes the headers and their lines, and
 * SaveToDataSync records the running count, the total and the key. The loop stops when nothing
 * remains or after 500 batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Base.SalesEntries;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class MenuHeadersReplication : BaseReplication, IMenuHeadersReplication
    {
        readonly MenuHeadersImportRepository importRepository;
        readonly MenuLinesImportRepository importLineRepository;

        public MenuHeadersReplication()
        {
            importRepository = new MenuHeadersImportRepository();
            importLineRepository = new MenuLinesImportRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize)
        {
            DataUpdateType dataUpdateType = DataUpdateType.Full;
            string lastRecordKey = "";
            int recordsRemaining = 0;
            int runCounter = 0;

            TotalCount = 0;
            int syncCount = 0;

            try
            {
                // No sync record means a first run: Full mode from an empty key, with the tables
                // cleared. A record with InitialReplicationDone switches to Delta. A record
                // without it stays Full but resumes from its stored key and keeps the rows already
                // saved.
                DataSync lastDataSync = LastDataSync(DataSyncCode.ReplInvMenus);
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

                    List<ReplInvMenu> menus = ReplicateInventoryMenus(dataUpdateType, storeId, batchSize, ref lastRecordKey, ref recordsRemaining);
                    SaveToSql(menus);
                    syncCount += menus.Count();

                    // TotalCount is set from the first batch. For example, 100 menus with 250
                    // remaining gives 350. Batches of 100, 100, 100 and 50 then record syncCount
                    // 100, 200, 300 and 350, and only the last call passes true.
                    if (TotalCount == 0)
                        TotalCount = menus.Count() + recordsRemaining;

                    SaveToDataSync(DataSyncCode.ReplInvMenus, syncCount, TotalCount, lastRecordKey, dataUpdateType, recordsRemaining == 0);

                    runCounter++;
                }
                while (recordsRemaining > 0 && runCounter < 500);

                // Reached only when records still remain after 500 batches. The catch below logs
                // this InventoryException and rethrows it with its ReplicationBatchLimit code.
                if (recordsRemaining > 0 && runCounter >= 500)
                    throw new InventoryException(InventoryErrorCode.ReplicationBatchLimit);
            }
            catch (DordaViaException)
            {
                // DordaViaException goes out unlogged and unwrapped. Other failures are logged
                // with the store, terminal and mode, and those that are not InventoryException
                // become CanNotLocateMenu.
                throw;
            }
            catch (Exception ex)
            {
                string msg = String.Format("storeId: {0} terminalId: {1} dataUpdateType: {2}", storeId, terminalId, dataUpdateType);
                SaveToLog("MenuReplication.Replicate", msg, ex);

                if (ex is InventoryException)
                    throw ex;
                throw new InventoryException(InventoryErrorCode.CanNotLocateMenu, ex);
            }
        }

        List<ReplInvMenu> ReplicateInventoryMenus(DataUpdateType dataUpdateType, string storeId, int batchSize, ref string lastRecordKey, ref int recordsRemaining)
        {
            bool fullReplication = dataUpdateType == DataUpdateType.Full;
            string serverCountDevice = "";

            List<ReplInvMenu> menus = new List<ReplInvMenu>();

            for (int counter = 1; counter <= retryCounter; counter++)
            {
                try
                {
                    ReplInvMenuResponse menuResponse = replicationRepository.ReplInvMenus(storeId, batchSize, fullReplication, lastRecordKey, serverCountDevice);
                    recordsRemaining = menuResponse.RecordsRemaining;
                    // On the final batch the key becomes the response's MaxKey instead of LastKey.
                    // MaxKey is therefore the key saved with the last sync row, which the next run
                    // reads back.
                    if (recordsRemaining == 0)
                        lastRecordKey = menuResponse.MaxKey;
                    else
                        lastRecordKey = menuResponse.LastKey;
                    menus.AddRange(menuResponse.Menus);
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

            // An empty batch ends the loop even when the service still reports remaining records,
            // so Replicate does not make 500 empty calls.
            if (menus.Count == 0)
                recordsRemaining = 0;

            return menus;
        }

        void SaveToSql(List<ReplInvMenu> data)
        {
            // A retry repeats the header save and every line save, including lines that were
            // already saved before the failure.
            for (int counter = 1; counter <= sqlRetryCounter; counter++)
            {
                try
                {
                    importRepository.Save(data);

                    foreach (ReplInvMenu menu in data)
                    {
                        importLineRepository.Save(menu.Lines, false);
                    }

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
            importLineRepository.DeleteAll();
        }
    }
}
