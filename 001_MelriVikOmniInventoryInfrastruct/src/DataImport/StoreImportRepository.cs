using System.Collections.Generic;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated stores into StoreTable; the store's Description goes into Name.
    /// </summary>
    public class StoreImportRepository
    {
        private string sqlInsert = "INSERT OR REPLACE INTO StoreTable(StoreId, Name) VALUES(@StoreId, @Name)";

        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from StoreTable", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Upserts the stores in one transaction; a null or empty list does nothing.
        /// </summary>
        public void Save(List<Store> stores)
        {
            if (stores == null || stores.Count == 0) return;

            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;
                        SqliteParameter storeId = cmd.Parameters.Add("@StoreId", DbType.String);
                        SqliteParameter name = cmd.Parameters.Add("@Name", DbType.String);
                        cmd.Prepare();

                        foreach (Store store in stores)
                        {
                            storeId.Value = store.Id;
                            name.Value = store.Description;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    dbTrans.Commit();
                }
                conn.Close();
            }
        }
    }
}
