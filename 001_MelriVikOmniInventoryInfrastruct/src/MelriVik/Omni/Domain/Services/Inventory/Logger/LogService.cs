using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using MelriVik.Omni.Domain.DataModel.Inventory.Settings;

namespace MelriVik.Omni.Domain.Services.Inventory.Logger
{
    /// <summary>
    /// Writes exceptions to the error log and reads it back, off the UI thread.
    /// </summary>
    public class LogService
    {
        private readonly ILogRepository logRepository;

        public LogService(ILogRepository logRepository)
        {
            this.logRepository = logRepository;
        }

        /// <summary>
        /// Saves the exception as an error entry, with the message of its inner exception as the
        /// replication does.
        /// </summary>
        public Task LogSaveAsync(Exception exception)
        {
            Log log = new Log(string.Empty);
            log.LogLevel = LogLevel.Error;
            log.Source = exception.Source;
            log.Message = exception.Message;
            log.StackTrace = exception.StackTrace;
            log.Exception = exception.GetType().FullName;
            if (exception.InnerException != null)
            {
                log.Exception += " - InnerEx: " + exception.InnerException.Message;
            }
            return Task.Run(() => logRepository.LogSave(log));
        }

        public Task<List<Log>> LogGetLastRowsAsync(int numberOfRows)
        {
            return Task.Run(() => logRepository.LogGetLastRows(numberOfRows));
        }
    }
}
