/*
 * Stores and reads application log records in the SQLite LogTable: it inserts single entries,
 * fetches the newest rows and deletes entries older than a number of days. Each method opens its
 * own connection from SqlMobileHelper.ConnectionString, runs one command and closes the
 * connection, so no connection or transaction is shared between calls. Any failure is wrapped in
 * an InventoryException that carries a method-specific error code and keeps the original exception
 * as the inner one. LogFactory turns the rows that are read back into Log objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using MelriVik.Omni.Domain.Services.Inventory.Logger;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger
{
    public class LogRepository : ILogRepository
    {
        /// <summary>
        /// The insert lists no Id or CreateDate column, so the database fills those columns.
        /// </summary>
        private static readonly string insertLogCommandText = "insert into LogTable(LogLevel,Source,Message, StackTrace,Exception,SentToWs,CreatedBy) values (@LogLevel,@Source,@Message,@StackTrace,@Exception,@SentToWs,@CreatedBy)";
        /// <summary>
        /// string.Format fills the {0} placeholder with the row count. The descending order on
        /// createdate puts the newest rows first, so a count of 50 yields the 50 most recent
        /// entries.
        /// </summary>
        private static readonly string getLastCommandText = "SELECT * from LogTable order by createdate desc limit {0}";

        public void LogClearOlderThan(int days)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    // The cutoff is the current local time minus days: for days = 7 it falls
                    // exactly seven days before now. A negative value moves the cutoff into the
                    // future.
                    DateTime pastdate = DateTime.Now.AddDays(-days);
                    // The cutoff is formatted with the invariant culture as yyyy-MM-dd HH:mm:ss so
                    // that SQLite's DateTime() can parse it and compare it with
                    // DateTime(CreateDate). A culture-dependent format could produce text that
                    // DateTime() does not recognise.
                    string cmdText = string.Format("delete from LogTable where DateTime(CreateDate) < DateTime('{0}')", 
                                                       pastdate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    using (SqliteCommand command = new SqliteCommand(cmdText, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorInLogClearOlderThan, x);
            }
        }

        public void LogSave(Log log)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();

                    // Null or empty optional fields are replaced with empty strings, so this
                    // method never writes NULL into the text columns.
                    string source = string.IsNullOrEmpty(log.Source) ? "" : log.Source;
                    string message = string.IsNullOrEmpty(log.Message) ? "" : log.Message;
                    string stackTrace = string.IsNullOrEmpty(log.StackTrace) ? "" : log.StackTrace;
                    string exception = string.IsNullOrEmpty(log.Exception) ? "" : log.Exception;
                    string createdBy = string.IsNullOrEmpty(log.CreatedBy) ? "" : log.CreatedBy;
                    using (SqliteCommand command = new SqliteCommand (insertLogCommandText, connection))
                    {
                        // Values are bound as typed parameters, so quotes and other special
                        // characters in messages or stack traces are stored unchanged.
                        command.Parameters.Add("@LogLevel", DbType.Int32).Value = log.LogLevel;
                        command.Parameters.Add("@Source", DbType.String).Value = source;
                        command.Parameters.Add("@Message", DbType.String).Value = message;
                        command.Parameters.Add("@StackTrace", DbType.String).Value = stackTrace;
                        command.Parameters.Add("@Exception", DbType.String).Value = exception;
                        command.Parameters.Add("@SentToWs", DbType.Int32).Value = log.SentToWs;
                        command.Parameters.Add("@CreatedBy", DbType.String).Value = createdBy;
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorSavingLog, x);
            }
        }

        public List<Log> LogGetLastRows(int numberOfRows)
        {
            LogFactory factory = new LogFactory();
            List<Log> collection = new List<Log>();
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(string.Format(getLastCommandText, numberOfRows), connection))
                    {
                        // The reader is closed after the loop. If BuildEntity throws partway, the
                        // using blocks still dispose the command and the connection before the
                        // exception is wrapped.
                        SqliteDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Log item = factory.BuildEntity(reader);
                            collection.Add(item);
                        }
                        reader.Close();
                    }
                    connection.Close();
                }
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorRetrievingLogs, x);
            }
            // When the table has no rows, the method returns an empty list.
            return collection;
        }
    }
}
