using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated item units of measure into ItemUnitOfMeasureTable, keyed by item and code.
    /// </summary>
    public class UnitOfMeasuresImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO ItemUnitOfMeasureTable(ItemId, UnitOfMeasureCode, QtyPerUnitOfMeasure)
VALUES(@ItemId, @UnitOfMeasureCode, @QtyPerUnitOfMeasure)";

        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from ItemUnitOfMeasureTable", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Upserts the batch in one transaction; a null or empty list does nothing. The quantity is
        /// kept as the text it arrives in, which the factory parses back.
        /// </summary>
        public void Save(List<UnitOfMeasureDTO> unitOfMeasures)
        {
            if (unitOfMeasures == null || unitOfMeasures.Count == 0) return;

            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;
                        SqliteParameter itemId = cmd.Parameters.Add("@ItemId", DbType.String);
                        SqliteParameter code = cmd.Parameters.Add("@UnitOfMeasureCode", DbType.String);
                        SqliteParameter qty = cmd.Parameters.Add("@QtyPerUnitOfMeasure", DbType.String);
                        cmd.Prepare();

                        foreach (UnitOfMeasureDTO unitOfMeasure in unitOfMeasures)
                        {
                            itemId.Value = unitOfMeasure.ItemId;
                            code.Value = unitOfMeasure.UnitOfMeasureCode;
                            qty.Value = unitOfMeasure.QtyPerUnitOfMeasure;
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
