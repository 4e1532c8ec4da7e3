using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;

namespace MelriVik.Omni.Domain.Services.Inventory.Logger
{
    /// <summary>
    /// The error log kept on the device.
    /// </summary>
    public interface ILogRepository
    {
        void LogClearOlderThan(int days);
        void LogSave(Log log);
        List<Log> LogGetLastRows(int numberOfRows);
    }
}
