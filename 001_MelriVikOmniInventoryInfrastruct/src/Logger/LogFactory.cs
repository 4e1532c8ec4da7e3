/*
 * Turns the current row of a log-table reader into a Log entity. LogRepository.LogGetLastRows
 * calls it once for each row while the reader is positioned on that row.
 */
using System;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger
{
    internal class LogFactory
    {
        /// <summary>
        /// These are the column names used to index the reader, so each one must be present in the
        /// row returned by the repository's query.
        /// </summary>
        internal static class FieldNames
        {
            public const string Id = "Id";
            public const string LogLevel = "LogLevel";
            public const string Source = "Source";
            public const string Message = "Message";
            public const string StackTrace = "StackTrace";
            public const string Exception = "Exception";
            public const string SentToWs = "SentToWs";
            public const string CreateDate = "CreateDate";
            public const string CreatedBy = "CreatedBy";
        }

        public Log BuildEntity(IDataReader reader)
        {
            // LogLevel and SentToWs go through Convert.ToInt32 and CreateDate through
            // Convert.ToDateTime, so a NULL in any of those columns makes the conversion throw. A
            // NULL in a text column becomes an empty string through DBNull.ToString.
            Log entity = new Log(reader[FieldNames.Id].ToString())
            {
                LogLevel = Convert.ToInt32(reader[FieldNames.LogLevel]),
                Source = reader[FieldNames.Source].ToString(),
                Message = reader[FieldNames.Message].ToString(),
                StackTrace = reader[FieldNames.StackTrace].ToString(),
                Exception = reader[FieldNames.Exception].ToString(),
                SentToWs = Convert.ToInt32(reader[FieldNames.SentToWs]),
                CreateDate = Convert.ToDateTime(reader[FieldNames.CreateDate]),
                CreatedBy = reader[FieldNames.CreatedBy].ToString()
            };

            return entity;
        }
    }
}
