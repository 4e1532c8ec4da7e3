/*
 * Mirrors the replicated barcode masks into the SQLite BARCODEMASKTABLE on the replication
 * connection. DeleteAll clears the table. Save applies a batch inside one transaction with one
 * prepared upsert: masks flagged Del are removed by integer ID through Delete on the same
 * connection, and the rest are inserted or replaced column by column. Nothing in the batch is
 * committed until the loop finishes.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    public class BarcodeMaskImportRepository
    {
        /// <summary>
        /// INSERT OR REPLACE turns a record that clashes with a stored row on a unique constraint
        /// into a replacement, so re-importing a mask updates its row instead of failing.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO BARCODEMASKTABLE(ID, MASK, DESCRIPTION, TYPE, PREFIX, SYMBOLOGY, NUMBER_SERIES) 
VALUES(@ID, @MASK, @DESCRIPTION, @TYPE, @PREFIX, @SYMBOLOGY, @NUMBER_SERIES)
";
        /// <summary>
        /// Removes all masks in one statement, outside any transaction.
        /// </summary>
        public void DeleteAll()
        {
            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (var cmd = new SqliteCommand("delete from BARCODEMASKTABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// A null or empty list returns before a connection is opened. Otherwise records are
        /// applied in list order, so a later entry for the same ID overrides an earlier one.
        /// </summary>
        public void Save(List<ReplBarcodeMask> barcodeMasks)
        {
            if (barcodeMasks == null || barcodeMasks.Count == 0)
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
                        // ID, TYPE and SYMBOLOGY are bound as Int32. MASK, DESCRIPTION, PREFIX and
                        // NUMBER_SERIES are bound as strings.
                        var parameterId = new SqliteParameter("@ID", System.Data.DbType.Int32);
                        var parameterMask = new SqliteParameter("@MASK", System.Data.DbType.String);
                        var parameterDescription = new SqliteParameter("@DESCRIPTION", System.Data.DbType.String);
                        var parameterType = new SqliteParameter("@TYPE", System.Data.DbType.Int32);
                        var parameterPrefix = new SqliteParameter("@PREFIX", System.Data.DbType.String);
                        var parameterSymbology = new SqliteParameter("@SYMBOLOGY", System.Data.DbType.Int32);
                        var parameterNumberSeries = new SqliteParameter("@NUMBER_SERIES", System.Data.DbType.String);
                        cmd.Parameters.Add(parameterId);
                        cmd.Parameters.Add(parameterMask);
                        cmd.Parameters.Add(parameterDescription);
                        cmd.Parameters.Add(parameterType);
                        cmd.Parameters.Add(parameterPrefix);
                        cmd.Parameters.Add(parameterSymbology);
                        cmd.Parameters.Add(parameterNumberSeries);
                        // Preparing once lets every record in the loop reuse the compiled
                        // statement with fresh parameter values.
                        cmd.Prepare();

                        foreach (var barcodeMask in barcodeMasks)
                        {
                            // A record marked Del only needs its Id. Its other fields are not
                            // written.
                            if (barcodeMask.Del)
                            {
                                Delete(barcodeMask.Id, conn);
                            }
                            else
                            {
                                parameterId.Value = barcodeMask.Id;
                                // MASK holds the mask pattern that BarcodeMaskFactory reads back.
                                parameterMask.Value = barcodeMask.Mask;
                                parameterDescription.Value = barcodeMask.Description;
                                // MaskType is stored in the TYPE column, and Symbology in
                                // SYMBOLOGY.
                                parameterType.Value = barcodeMask.MaskType;
                                parameterPrefix.Value = barcodeMask.Prefix;
                                parameterSymbology.Value = barcodeMask.Symbology;
                                parameterNumberSeries.Value = barcodeMask.NumberSeries;

                                cmd.ExecuteNonQuery();
                            }
                        }
                        // An exception from any record skips the commit, and disposing the
                        // transaction rolls the whole batch back.
                        transaction.Commit();
                        cmd.Dispose();
                    }
                    transaction.Dispose();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Runs on the caller's open connection.
        /// </summary>
        private void Delete(int Id, SqliteConnection conn)
        {            
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // The int Id is formatted straight into a quoted literal. For example, Id 12 gives
                // "where ID = '12'".
                cmd.CommandText = string.Format("delete from BARCODEMASKTABLE where ID = '{0}'", Id);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
