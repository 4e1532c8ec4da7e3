/*
 * Keeps the SQLite BARCODETABLE, reached through the replication connection string, in step with a
 * batch of replicated barcode records. DeleteAll empties the table. Save opens one connection and
 * one transaction and prepares a single upsert command. It then walks the batch, removing each
 * record flagged IsDeleted through Delete on that same connection and upserting every other
 * record. The batch is committed once, at the end.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    public class BarcodeImportRepository
    {
        /// <summary>
        /// INSERT OR REPLACE makes a record that clashes with a stored row on a unique constraint
        /// replace that row instead of failing the batch.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO BARCODETABLE(ITEMBARCODE,ITEMID,VARIANTCODE,UNITOFMEASURECODE,DESCRIPTION) 
VALUES(@ITEMBARCODE,@ITEMID,@VARIANTCODE,@UNITOFMEASURECODE,@DESCRIPTION)
";

        /// <summary>
        /// Removes every row with one statement and opens no transaction.
        /// </summary>
        public void DeleteAll()
        {
            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (var cmd = new SqliteCommand("delete from BARCODETABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Records are applied in list order. A delete and an upsert for the same barcode in one
        /// batch therefore end with whichever comes later in the list.
        /// </summary>
        public void Save(List<ReplBarcode> barcodes)
        {
            if (barcodes == null || barcodes.Count == 0)
            {
                return;
            }

            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteTransaction transaction = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = transaction;
                        var parameterItemBarcode = new SqliteParameter("@ITEMBARCODE", System.Data.DbType.String);
                        var parameterItemId = new SqliteParameter("@ITEMID", System.Data.DbType.String);
                        var parameterVariantCode = new SqliteParameter("@VARIANTCODE", System.Data.DbType.String);
                        var parameterUnitOfMeasureCode = new SqliteParameter("@UNITOFMEASURECODE", System.Data.DbType.String);
                        var parameterDescription = new SqliteParameter("@DESCRIPTION", System.Data.DbType.String);
                        cmd.Parameters.Add(parameterItemBarcode);
                        cmd.Parameters.Add(parameterItemId);
                        cmd.Parameters.Add(parameterVariantCode);
                        cmd.Parameters.Add(parameterUnitOfMeasureCode);
                        cmd.Parameters.Add(parameterDescription);
                        // The parameters are created and prepared once. The loop only swaps their
                        // Values, so the statement is compiled once per batch, not once per
                        // record.
                        cmd.Prepare();

                        foreach (var barcode in barcodes)
                        {
                            if (barcode.IsDeleted)
                            {
                                Delete(barcode.Id, conn);
                            }
                            else
                            {
                                // The record's Id fills ITEMBARCODE, the same column Delete
                                // matches on, and VariantId fills VARIANTCODE.
                                parameterItemBarcode.Value = barcode.Id;
                                parameterItemId.Value = barcode.ItemId;
                                parameterVariantCode.Value = barcode.VariantId;
                                parameterUnitOfMeasureCode.Value = barcode.UnitOfMeasure;
                                parameterDescription.Value = barcode.Description;

                                cmd.ExecuteNonQuery();
                            }
                        }
                        // If any record throws before this point, the transaction is disposed
                        // without a commit and the batch's writes are rolled back.
                        transaction.Commit();
                        cmd.Dispose();
                    }
                    transaction.Dispose();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes are keyed by the barcode text and run on the caller's open connection.
        /// </summary>
        private void Delete(string Id, SqliteConnection conn)
        {            
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "delete from BARCODETABLE where ITEMBARCODE = @ITEMBARCODE";
                // A null Id is bound as an empty string, so the parameter is never NULL.
                cmd.Parameters.Add("@ITEMBARCODE", System.Data.DbType.String).Value = Id ?? string.Empty;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
