/*
 * Turns the current row of a data reader into a DataSync. It reads each column by the names held
 * in FieldNames and converts them to the entity's types. The caller must already have advanced the
 * reader to a row.
 */
using System;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing
{
    internal class DataSyncFactory
    {

        /// <summary>
        /// Column names shared by every read of DataSyncTable.
        /// </summary>
        internal static class FieldNames
        {
            public const string Code = "Code";
            public const string Count = "Count";
            public const string TotalCount = "TotalCount";
            public const string LastRowUpdated = "LastRowUpdated";
            public const string DataUpdateType = "DataUpdateType";
            public const string LastRecordKey = "LastRecordKey";
            public const string InitialReplicationDone = "InitialReplicationDone";
            public const string CreateDate = "CreateDate";
            public const string CreatedBy = "CreatedBy";
        }

        public DataSync BuildEntity(IDataReader reader)
        {
            // Enum.Parse ignores case and accepts either a member name or its numeric text. Code
            // is stored as a name, while DataUpdateType is stored as integer text such as "1", and
            // both forms parse. Text that matches no member throws.
            var entity = new DataSync((DataSyncCode)Enum.Parse(typeof(DataSyncCode), reader[FieldNames.Code].ToString(), true))
            {
                // Convert.ToInt32 throws on a database NULL. Convert.ToBoolean turns a numeric
                // column value into true when it is nonzero.
                Count = Convert.ToInt32(reader[FieldNames.Count]),
                DataUpdateType = (DataUpdateType)Enum.Parse(typeof(DataUpdateType), reader[FieldNames.DataUpdateType].ToString(), true),
                LastRecordKey = reader[FieldNames.LastRecordKey].ToString(),
                CreateDate = Convert.ToDateTime(reader[FieldNames.CreateDate]),
                CreatedBy = reader[FieldNames.CreatedBy].ToString(),
                TotalCount = Convert.ToInt32(reader[FieldNames.TotalCount]),
                LastRowUpdated = Convert.ToBoolean(reader[FieldNames.LastRowUpdated]),
                InitialReplicationDone = Convert.ToBoolean(reader[FieldNames.InitialReplicationDone])
            };
            return entity;
        }
    }
}
