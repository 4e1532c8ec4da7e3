/*
 * Wraps three reads of IDataSyncRepository in Task.Run, so callers can await them without blocking
 * the UI thread; each runs its repository method on a thread-pool thread and passes the result
 * through unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;

namespace MelriVik.Omni.Domain.Services.Inventory.DataSyncs
{
    /// <summary>
    /// Reads the replication state off the UI thread.
    /// </summary>
    public class DataSyncService
    {
        private readonly IDataSyncRepository dataSyncRepository;

        public DataSyncService(IDataSyncRepository dataSyncRepository)
        {
            this.dataSyncRepository = dataSyncRepository;
        }

        public Task<DataSync> DataSyncGetLastAsync()
        {
            return Task.Run(() => dataSyncRepository.DataSyncGetLast());
        }

        public Task<List<DataSync>> DataSyncGetAllAsync()
        {
            return Task.Run(() => dataSyncRepository.DataSyncGetAll());
        }

        /// <summary>
        /// Calls the one-argument overload, without a DataUpdateType.
        /// </summary>
        public Task<DataSync> DataSyncGetByIdAsync(DataSyncCode code)
        {
            return Task.Run(() => dataSyncRepository.DataSyncGetById(code));
        }
    }
}
