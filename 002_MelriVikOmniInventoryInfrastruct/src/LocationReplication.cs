/*
 * Downloads a store's inventory locations from the replication service and stores them locally as
 * one full refresh. Replicate gets the list through ReplicateLocations, which retries the service
 * call. On the first pass it clears the local table, then writes the rows through SaveToSql, which
 * has its own retry loop, and records a Full data-sync entry with the row count. Errors other than
 * DordaViaException are logged with the store and terminal ids and come out as InventoryException.
 */
using System;
using System.Collections.Generic;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    class LocationReplication : BaseReplication, ILocationReplication
    {
        readonly InventoryLocationsImportRepository importRepository;

        public LocationReplication()
        {
            importRepository = new InventoryLocationsImportRepository();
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
                    // The fetch runs before DeleteAll, so if the service call still fails after
                    // its retries, the locations already stored stay in place.
                    List<ReplInvLocation> locations = ReplicateLocations(storeId);

                    if (runCounter == 0)
                        TotalCount = locations.Count;

                    if (runCounter == 0)
                        DeleteAll();


                    SaveToSql(locations);
                    // The sync row gets an empty record key and the Full type, so it holds no
                    // position to resume from. On the first pass both the count and the total are
                    // the size of the fetched list.
                    SaveToDataSync(DataSyncCode.ReplInvLocations, locations.Count, TotalCount, "", DataUpdateType.Full);


                    runCounter++;
                }
                while (recordsRemaining > 0 && runCounter < 500);

                if (recordsRemaining > 0 && runCounter >= 500)
                    throw new InventoryException(InventoryErrorCode.ReplicationBatchLimit);
            }
            catch (DordaViaException)
            {
                // DordaViaException goes out as it is, without the log entry and the wrapping that
                // other exceptions get.
                throw;
            }
            catch (Exception ex)
            {
                string msg = String.Format("storeId: {0} terminalId: {1}", storeId, terminalId);
                SaveToLog("LocationReplication.Replicate", msg, ex);

                // An InventoryException keeps its own error code. Any other exception is wrapped
                // under CanNotLocateLocation, with the original kept as the inner exception.
                if (ex is InventoryException)
                    throw ex;
                throw new InventoryException(InventoryErrorCode.CanNotLocateLocation, ex);
            }
        }

        List<ReplInvLocation> ReplicateLocations(string storeId)
        {
            List<ReplInvLocation> locations = new List<ReplInvLocation>();

            // Makes up to retryCounter attempts. An XmlException is rethrown at once with no
            // retry. Any other error is retried until the last attempt, whose exception goes to
            // the caller. If retryCounter is below 1, the loop is skipped and an empty list is
            // returned.
            for (int counter = 1; counter <= retryCounter; counter++)
            {
                try
                {
                    ReplInvLocationResponse locationResponse = replicationRepository.ReplInvLocations(storeId, 0, true, string.Empty,string.Empty);
                    locations.AddRange(locationResponse.Locations);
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

            return locations;
        }

        void SaveToSql(List<ReplInvLocation> data)
        {
            // Each attempt saves the whole list again. The exception from the last attempt reaches
            // Replicate's catch.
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
