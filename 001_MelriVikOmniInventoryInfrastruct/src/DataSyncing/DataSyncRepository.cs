/*
 * Stores one DataSyncTable row per DataSyncCode on the main SQLite connection string and reads
 * those rows back through DataSyncFactory. Each method opens and closes its own connection, and
 * most wrap any failure in an InventoryException with a method-specific error code. DataSyncSave
 * chains three steps on separate connections: clear the LastRowUpdated flag on every row, look the
 * code up to choose insert or update, then write. That order lets DataSyncGetLast find the row
 * written most recently. The steps share no transaction.
 */
using System;
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.Services.Inventory.DataSyncs;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing
{
    public class DataSyncRepository : IDataSyncRepository 
    {
        /// <summary>
        /// DataUpdateType is matched as integer text, the same form DataSyncSave writes. limit 1
        /// returns a single row even if several match.
        /// </summary>
        static readonly string getDataSyncCommandText = "Select * From DataSyncTable where Code=@Code and DataUpdateType=@DataUpdateType limit 1";
        static readonly string DataSyncGetByIdCommandText = "Select * From DataSyncTable where Code=@Code limit 1";
        static readonly string DataSyncDeleteByIdCommandText = "Delete From DataSyncTable where Code=@Code";
        /// <summary>
        /// Right after a DataSyncSave, at most the saved row has LastRowUpdated=1, and only if that
        /// entity's flag was true.
        /// </summary>
        static readonly string getDataSyncLastCommandText = "Select * From DataSyncTable where LastRowUpdated=1 ";
        /// <summary>
        /// Newest first. DataSyncSave stamps CreateDate with the current time on inserts and
        /// updates alike.
        /// </summary>
        static readonly string getAllDataSyncCommandText = "Select * From DataSyncTable order by CREATEDATE desc";
        static readonly string insertDataSyncCommandText = @"Insert into DataSyncTable (Code, Count, DataUpdateType, LastRecordKey,CreateDate, CreatedBy,TotalCount,LastRowUpdated, InitialReplicationDone) 
            values (@Code, @Count, @DataUpdateType, @LastRecordKey,@CreateDate, @CreatedBy,@TotalCount,@LastRowUpdated, @InitialReplicationDone)";
        static readonly string DataSyncUpdateCommandText = @"update DataSyncTable set DataUpdateType=@DataUpdateType, Count=@Count, LastRecordKey=@LastRecordKey,CreateDate=@CreateDate, TotalCount=@TotalCount,LastRowUpdated=@LastRowUpdated,
            InitialReplicationDone=@InitialReplicationDone, CreatedBy=@CreatedBy where code=@Code";

        /// <summary>
        /// Returns null when no row has both the code and the update type.
        /// </summary>
        public DataSync DataSyncGetById(DataSyncCode code, DataUpdateType dataUpdateType)
        {
            var converter = new DataSyncFactory();
            DataSync entity = null;

            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand(getDataSyncCommandText, conn))
                    {
                        cmd.Parameters.Add("@Code", System.Data.DbType.String).Value = code.ToString();
                        // Convert.ToInt32 yields the enum's underlying number, which is bound as
                        // text. For example, an update type whose value is 2 is matched as "2".
                        cmd.Parameters.Add("@DataUpdateType", System.Data.DbType.String).Value = Convert.ToInt32(dataUpdateType).ToString();
                        SqliteDataReader sqliteResult = cmd.ExecuteReader();
                        // Only the first row is read. With no match the entity stays null.
                        if (sqliteResult.Read())
                        {
                            entity = converter.BuildEntity(sqliteResult);
                        }

                        sqliteResult.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures here, including enum parse errors inside BuildEntity, reach callers as
                // InventoryException.
                throw new InventoryException(InventoryErrorCode.DataBaseException, ex);
            }

            return entity;
        }

        /// <summary>
        /// Looks a row up by code alone, whatever its update type. DataSyncSave uses it as its
        /// existence check.
        /// </summary>
        public DataSync DataSyncGetById(DataSyncCode code)
        {
            var converter = new DataSyncFactory();
            DataSync entity = null;

            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand(DataSyncGetByIdCommandText, conn))
                    {
                        cmd.Parameters.Add("@Code", System.Data.DbType.String).Value = code.ToString();

                        SqliteDataReader sqliteResult = cmd.ExecuteReader();

                        if (sqliteResult.Read())
                        {
                            entity = converter.BuildEntity(sqliteResult);
                        }

                        sqliteResult.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.DataBaseException, ex);
            }

            return entity;
        }

        /// <summary>
        /// Removes every row with the code. A code with no row is not an error.
        /// </summary>
        public DataSync DataSyncDeleteById(DataSyncCode code)
        {
            DataSync entity = null;

            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand(DataSyncDeleteByIdCommandText, conn))
                    {
                        cmd.Parameters.Add("@Code", System.Data.DbType.String).Value = code.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.DataBaseException, ex);
            }

            return entity;
        }

        /// <summary>
        /// Returns the first flagged row, or null if none is flagged.
        /// </summary>
        public DataSync DataSyncGetLast()
        {
            var converter = new DataSyncFactory();
            DataSync entity = null;

            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand(getDataSyncLastCommandText, conn))
                    {

                        SqliteDataReader sqliteResult = cmd.ExecuteReader();
                        if (sqliteResult.Read())
                        {
                            entity = converter.BuildEntity(sqliteResult);
                        }

                        sqliteResult.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.DataSyncGetLastException, ex);
            }

            return entity;
        }

        /// <summary>
        /// Returns an empty list, not null, when the table has no rows.
        /// </summary>
        public List<DataSync> DataSyncGetAll()
        {
            var converter = new DataSyncFactory();
            List<DataSync> entityList = new List<DataSync>();

            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand(getAllDataSyncCommandText, conn))
                    {

                        SqliteDataReader sqliteResult = cmd.ExecuteReader();
                        while (sqliteResult.Read())
                        {
                            DataSync currSync = converter.BuildEntity(sqliteResult);
                            entityList.Add(currSync);
                        }

                        sqliteResult.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.DataSyncGetAllException, ex);
            }

            return entityList;
        }

        /// <summary>
        /// The Id is parsed into a DataSyncCode before the try, so an Id naming no member throws
        /// unwrapped from Enum.Parse. The flags have already been cleared by the time that happens.
        /// </summary>
        public void DataSyncSave(DataSync dataSync)
        {
            // This must run before the write, so the row written below is the only one that can
            // keep the flag.
            ClearLastUpdatedFlag();

            bool insert = false;
            // CreatedBy is taken from this local, not from dataSync.CreatedBy.
            string createdBy = "";

            DataSyncCode code = (DataSyncCode)Enum.Parse(typeof(DataSyncCode), dataSync.Id, true);
            // This lookup opens its own connection and decides between insert and update by code
            // alone.
            if (DataSyncGetById(code) == null) insert = true;

            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = insert
                                                    ? insertDataSyncCommandText : DataSyncUpdateCommandText;
                        cmd.Parameters.Add("@Code", System.Data.DbType.String).Value = dataSync.Id;
                        cmd.Parameters.Add("@Count", System.Data.DbType.Int32).Value = dataSync.Count;
                        cmd.Parameters.Add("@TotalCount", System.Data.DbType.Int32).Value = dataSync.TotalCount;
                        // Both bool flags go into Int32 parameters, and BuildEntity reads them
                        // back with Convert.ToBoolean.
                        cmd.Parameters.Add("@LastRowUpdated", System.Data.DbType.Int32).Value = dataSync.LastRowUpdated;
                        cmd.Parameters.Add("@InitialReplicationDone", System.Data.DbType.Int32).Value = dataSync.InitialReplicationDone;
                        // The update type is stored as integer text, matching the lookup in the
                        // first DataSyncGetById overload.
                        cmd.Parameters.Add("@DataUpdateType", System.Data.DbType.String).Value = Convert.ToInt32(dataSync.DataUpdateType).ToString();
                        cmd.Parameters.Add("@LastRecordKey", System.Data.DbType.String).Value = dataSync.LastRecordKey;
                        cmd.Parameters.Add("@CreatedBy", System.Data.DbType.String).Value = createdBy;
                        // Updates also reset CreateDate, so DataSyncGetAll sorts by the time of
                        // the latest write.
                        cmd.Parameters.Add("@CreateDate", System.Data.DbType.DateTime).Value = DateTime.Now;

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new InventoryException(InventoryErrorCode.DataSyncSaveException, ex));
            }
        }

        /// <summary>
        /// Sets LastRowUpdated to 0 on every row. Errors are rethrown as they are, without the
        /// InventoryException wrapping.
        /// </summary>
        public void ClearLastUpdatedFlag()
        {
            try
            {
                using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand("update DataSyncTable set LastRowUpdated=0 ", conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
