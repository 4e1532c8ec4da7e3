/*
 * Reads recent log entries for display through a LogService built over a new log repository. If
 * the read throws, the error goes to HandleUIExceptionAsync and null is returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.Content;

using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using MelriVik.Omni.Domain.Services.Inventory.Logger;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger;

namespace Presentation.Models
{
    public class LogModel : BaseModel
    {
        private readonly LogService logService;

        public LogModel(Context context)
            : base(context)
        {
            ILogRepository logRepository = new LogRepository();
            logService = new LogService(logRepository);
        }

        /// <summary>
        /// Gets last 100 rows from log database
        /// </summary>
        public async Task<List<Log>> GetLastRows()
        {
            List<Log> logs = null;
            try
            {
                // The count is fixed at 100 here, so callers cannot ask for more or fewer rows.
                logs = await logService.LogGetLastRowsAsync(100);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            return logs;
        }
    }
}
