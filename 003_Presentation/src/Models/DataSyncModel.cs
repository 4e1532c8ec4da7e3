/*
 * Model for data-sync records that wraps DataSyncService. Its methods handle failures in two ways.
 * The single-record lookups return a placeholder DataSync built with DataSyncCode.UnknownError and
 * show nothing to the user. DataSyncGetAll shows the error dialog and returns an empty list.
 * Neither way passes the exception on to the caller.
 */
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.Services.Inventory.DataSyncs;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Models
{
    public class DataSyncModel : BaseModel
    {
        private DataSyncService dataSyncService;

        public DataSyncModel(Context context) : base(context)
        {
            dataSyncService = new DataSyncService(new DataSyncRepository());
        }

        /// <summary>
        /// Falls back to the newest record by CreateDate when there is no "last" one; returns null
        /// if the table is empty too.
        /// </summary>
        public async System.Threading.Tasks.Task<DataSync> DataSyncGetLast()
        {
            try
            {
                // The fallback below needs a second query that loads every record and sorts them
                // in memory, so it runs only when this direct lookup yields nothing.
                DataSync dataSync = await dataSyncService.DataSyncGetLastAsync();
                if (dataSync == null)
                {
                    return (await dataSyncService.DataSyncGetAllAsync()).OrderByDescending((ds)=>ds.CreateDate).FirstOrDefault();
                }
                return dataSync;
            }
            catch (Exception)
            {
                // Any failure, including one in the fallback query, yields this placeholder
                // instead of null, so callers can read its code.
                return new DataSync(DataSyncCode.UnknownError);
            }
        }

        /// <summary>
        /// code is passed through unchanged; a failure returns the same UnknownError placeholder as
        /// DataSyncGetLast, with no dialog.
        /// </summary>
        public async System.Threading.Tasks.Task<DataSync> DataSyncGetById(DataSyncCode code)
        {
            try
            {
                return await dataSyncService.DataSyncGetByIdAsync(code);
            }
            catch (Exception)
            {
                return new DataSync(DataSyncCode.UnknownError);
            }
        }

        /// <summary>
        /// Unlike the single-record lookups, this shows the error dialog and then returns an empty
        /// list, never null.
        /// </summary>
        public async System.Threading.Tasks.Task<List<DataSync>> DataSyncGetAll()
        {
            try
            {
                return await dataSyncService.DataSyncGetAllAsync();
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return new List<DataSync>();
            }
        }

    }
}
