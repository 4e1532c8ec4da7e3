/*
 * Copies one terminal record from the replication endpoint into the local import store and records
 * the run in the data-sync table. Replicate drives the work: it calls ReplicateTerminals for the
 * given terminal id, clears the stored terminals with DeleteAll, writes the fetched list with
 * SaveToSql and then calls SaveToDataSync with the written and total counts. The endpoint call and
 * the save each retry on their own counter from BaseReplication. Every failure except
 * DordaViaException is logged with the call's ids and leaves Replicate as an InventoryException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.SystemSettings;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    public class TerminalReplication : BaseReplication, ITerminalReplication
    {
        /// <summary>
        /// Writes and clears the local terminal rows; it is created once in the constructor and
        /// used by SaveToSql and DeleteAll.
        /// </summary>
        private TerminalImportRepository importRepository;
        private SystemSettingsRepository systemSettingsRepository;

        public TerminalReplication()
        {
            importRepository = new TerminalImportRepository();
            systemSettingsRepository = new SystemSettingsRepository();
        }

        public void Replicate(string storeId, string terminalId, int batchSize, string mobileDeviceId)
        {
            int batchCounter = 0;
            int recordsRemaining = 0;     //this replication never follows batches so keep at zero.
            TotalCount = 0;

            try
            {
                do
                {
                    // Holds zero or one terminal, so data.Count() below is never above one.
                    var data = ReplicateTerminals(terminalId);

                    if (batchCounter == 0)
                    {
                        TotalCount = data.Count();
                    }

                    if (batchCounter == 0)
                    {
                        // Runs before SaveToSql on the first pass, so the fetched set replaces the
                        // stored terminals rather than being added to them.
                        DeleteAll();
                    }

                    SaveToSql(data);
                    // Replicate never reads this sync record back, so each run fetches and
                    // replaces the terminal again whatever the record holds.
                    SaveToDataSync(DataSyncCode.POSTerminal,
                                   data.Count(),    // Written
                                   TotalCount,      // Total
                                   "",              // LastKey
                                   DataUpdateType.LastKeyOnly);

                    batchCounter++;
                   } while (recordsRemaining > 0 && batchCounter < 500);

                if (recordsRemaining > 0 && batchCounter >= 500)
                {
                    // If we've looped, then something's wrong on the backend.
                    throw new InventoryException(InventoryErrorCode.ReplicationInfiniteLoop);
                }
            }
            catch (DordaViaException)
            {
                // DordaViaException passes through untouched and is not logged here.
                throw;
            }
            catch (Exception exc)
            {
                var param = string.Format("storeId: {0} terminalId: {1} mobileDeviceId: {2}", storeId, terminalId, mobileDeviceId);
                SaveToLog("TerminalReplication.Replicate", param, exc);
                // An InventoryException, such as the loop guard above, is rethrown as it is so its
                // error code survives; any other exception is wrapped with the terminal-failure
                // code and kept as the inner exception.
                if (exc is InventoryException)
                {
                    throw exc;
                }
                throw new InventoryException(InventoryErrorCode.ReplicationEndpointTerminalFailure, exc);
            }
        }

        /// <summary>
        /// Communicates with the Replication endpoint and returns a filled list of terminals.
        /// </summary>
        /// <returns></returns>
        private List<Terminal> ReplicateTerminals(string terminalId)
        {
            var terminals = new List<Terminal>();

            // Makes up to retryCounter attempts: a success breaks out, an XmlException leaves at
            // once, and any other exception is retried until the last attempt rethrows it. With
            // retryCounter 3, two timeouts followed by a reply give one terminal, while three
            // timeouts throw the third. A retryCounter of zero or less skips the loop and returns
            // an empty list.
            for (int i = 1; i <= retryCounter; i++)
            {
                try
                {
                    var terminal = replicationRepository.POSTerminalGetById(terminalId);
                    terminals.Add(terminal);
                }
                catch (XmlException xExc)
                {
                    throw xExc;           // This type of exception indicates malformed response and retrying makes no sense
                }
                catch (Exception exc)
                {
                    if (i == retryCounter)
                    {
                        throw exc;
                    }
                    continue;
                }
                break;
            }

            return terminals;
        }

        private void SaveToSql(List<Terminal> data)
        {
            // Follows the same retry pattern as the endpoint loop, but it is counted by
            // sqlRetryCounter and no exception type is exempt; each retry saves the whole list
            // again.
            for (int i = 1; i <= sqlRetryCounter; i++)
            {
                try
                {
                    importRepository.Save(data);
                }
                catch (Exception exc)
                {
                    if (i == sqlRetryCounter)
                    {
                        throw exc;
                    }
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
