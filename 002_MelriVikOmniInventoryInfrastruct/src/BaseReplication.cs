/*
 * Shared plumbing for the replication classes: the constructor calls DB.CreateDatabase, creates
 * the service client and the SQLite data-sync and log repositories, and sets the retry limits that
 * subclasses use. Subclasses read the last checkpoint with LastDataSync, write a new one after
 * each batch with SaveToDataSync, and record failures through SaveToLog. The remaining helpers
 * read text from XML responses and turn loosely typed values into bool.
 */
using System;
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.Services.Inventory.DataSyncs;
using MelriVik.Omni.Domain.Services.Inventory.Logger;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    public abstract class BaseReplication                                       
    {
        protected ReplicationRepository replicationRepository;
        /// <summary>
        /// Service calls get 3 attempts and local saves get 2; both limits are set in the
        /// constructor.
        /// </summary>
        protected int retryCounter;
        protected int sqlRetryCounter;

        IDataSyncRepository iDataSyncRepository;
        ILogRepository iLogRepository;

        public string ThreadId { get; set; }
        protected XMLCreator xmlCreator;
        /// <summary>
        /// Subclasses reset this at the start of each Replicate call and set it from their first
        /// batch.
        /// </summary>
        public int TotalCount { get; set; }

        public BaseReplication()
        {
            replicationRepository = new ReplicationRepository();
            // Runs for every instance, before the repositories below are created.
            DB.CreateDatabase();

            ThreadId = Guid.NewGuid().ToString();
            TotalCount = 0;
            retryCounter = 3;
            sqlRetryCounter = 2;
            iDataSyncRepository = new DataSyncRepository();
            iLogRepository = new LogRepository();

            xmlCreator = new XMLCreator();
        }        

        protected void SaveToDataSync(DataSyncCode code, int count, int totalCount, string lastRecordKey, DataUpdateType dataUpdateType)
        {
            var ds = new DataSync(code);
            ds.Count = count;
            ds.TotalCount = totalCount;
            ds.LastRowUpdated = true;
            ds.LastRecordKey = lastRecordKey;
            ds.DataUpdateType = dataUpdateType;

            // Marks the initial pass done in NEW mode, or when every expected record was counted,
            // for example 350 of 350.
            if (dataUpdateType == DataUpdateType.NEW || count == totalCount)
            {
                ds.InitialReplicationDone = true;
            }

            iDataSyncRepository.DataSyncSave(ds);
        }

        protected void SaveToDataSync(DataSyncCode code, int count, int totalCount, string lastRecordKey, DataUpdateType dataUpdateType, bool initialReplicationDone)
        {
            var ds = new DataSync(code);
            ds.Count = count;
            ds.TotalCount = totalCount;
            ds.LastRowUpdated = true;
            ds.LastRecordKey = lastRecordKey;
            ds.DataUpdateType = dataUpdateType;
            // Unlike the overload above, completion comes from the caller rather than from
            // comparing count with totalCount.
            ds.InitialReplicationDone = (dataUpdateType == DataUpdateType.NEW || initialReplicationDone) ? true : false;

            iDataSyncRepository.DataSyncSave(ds);
        }

        /// <summary>
        /// Returns an empty string when no row exists for this code and mode.
        /// </summary>
        protected string LastDataSyncKey(DataSyncCode code, DataUpdateType dataUpdateType)
        {
            var entity = iDataSyncRepository.DataSyncGetById(code, dataUpdateType);
            if (entity != null)
            {
                return entity.LastRecordKey;
            }
            return "";
        }

        protected DataSync LastDataSync(DataSyncCode code)
        {
            // Looks up by code alone; callers treat null as never replicated.
            return iDataSyncRepository.DataSyncGetById(code);
        }
                

        /// <summary>
        /// Every entry is written at Error level. With an exception, its message and any inner
        /// message are joined, and the stack trace is kept.
        /// </summary>
        protected void SaveToLog(string source, string message, Exception ex = null)
        {
            var log = new Log("");
            log.CreatedBy = "";
            log.LogLevel = Domain.DataModel.Inventory.Settings.LogLevel.Error;
            log.Message = message;
            log.Source = source;
            if (ex != null)
            {
                string inner = "";
                if (ex.InnerException != null)
                    inner = ex.InnerException.Message;

                log.Exception = ex.Message + " - InnerEx: " + inner;
                log.StackTrace = ex.StackTrace;
            }

            iLogRepository.LogSave(log);
        }
        
        /// <summary>
        /// These three helpers return the inner text of the first node only, so the list must hold
        /// at least one node.
        /// </summary>
        protected string ParseResponseCode(XmlNodeList responseCode)
        {
            return responseCode.Item(0).InnerText;
        }

        protected string ParseResponseText(XmlNodeList responseText)
        {
            return responseText.Item(0).InnerText;
        }

        protected string ParseElement(XmlNodeList element)
        {
            return element.Item(0).InnerText;
        }

        protected void HandleXmlFromNav(XmlDocument doc)
        {
            string responseCode = ParseResponseCode(doc.GetElementsByTagName("Response_Code"));
            string responseText = string.Empty;
            // Any response code other than "0000" is raised as an exception that carries the code
            // and the Response_Text value.
            if (responseCode != "0000")
            {
                responseText = ParseResponseText(doc.GetElementsByTagName("Response_Text"));

                throw new Exception("Error response code from NAV: " + responseCode + " - " + responseText);
            }
        }

        protected bool ToBool(object value)
        {
            // Returns true only for a boxed true, or for a value whose text is exactly "1" or
            // "true", so the string "True" gives false. Any other value, or any exception along
            // the way, gives false.
            try
            {
                if (value.GetType() == typeof(bool))
                {
                    return Convert.ToBoolean(value);
                }

                if (value == null || value == DBNull.Value)
                {
                    return false;
                }

                if (value.ToString() == "1" || value.ToString() == "true")
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
