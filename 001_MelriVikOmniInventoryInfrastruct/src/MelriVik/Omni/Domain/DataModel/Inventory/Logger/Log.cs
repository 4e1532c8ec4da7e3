using System;
using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Logger
{
    /// <summary>
    /// One entry of the error log; LogLevel is one of the Settings.LogLevel values.
    /// </summary>
    public class Log : Entity
    {
        public Log(string id)
            : base(id)
        {
        }

        public int LogLevel { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string Exception { get; set; }
        public int SentToWs { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreatedBy { get; set; }
    }
}
