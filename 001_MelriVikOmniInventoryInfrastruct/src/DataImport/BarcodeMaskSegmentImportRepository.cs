/*
 * Mirrors replicated barcode mask segments into the SQLite BARCODEMASKSEGMENTTABLE on the
 * replication connection. DeleteAll empties the table. Save runs a batch in one transaction with a
 * single prepared upsert: segments flagged Del are removed by integer ID through Delete on the
 * same connection, and every other segment is inserted or replaced. The commit happens once, after
 * the last record.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    public class BarcodeMaskSegmentImportRepository
    {
        /// <summary>
        /// INSERT OR REPLACE makes a segment that conflicts with a stored row on a unique
        /// constraint overwrite it rather than abort the batch.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO BARCODEMASKSEGMENTTABLE(ID, MASK_ID, NUMBER, LENGTH, TYPE, DECIMALS, CHAR) 
VALUES(@ID, @MASK_ID, @NUMBER, @LENGTH, @TYPE, @DECIMALS, @CHAR)
";
        /// <summary>
        /// Clears every segment row with one statement and no transaction.
        /// </summary>
        public void DeleteAll()
        {
            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (var cmd = new SqliteCommand("delete from BARCODEMASKSEGMENTTABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Null or empty input returns without touching the database. Records are applied in list
        /// order, so for a repeated ID the last entry wins.
        /// </summary>
        public void Save(List<ReplBarcodeMaskSegment> barcodeMaskSegments)
        {
            if (barcodeMaskSegments == null || barcodeMaskSegments.Count == 0)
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
                        // Every column except CHAR is bound as Int32. CHAR is bound as a string.
                        var parameterId = new SqliteParameter("@ID", System.Data.DbType.Int32);
                        var parameterMaskId = new SqliteParameter("@MASK_ID", System.Data.DbType.Int32);
                        var parameterNumber  = new SqliteParameter("@NUMBER", System.Data.DbType.Int32);
                        var parameterLength = new SqliteParameter("@LENGTH", System.Data.DbType.Int32);
                        var parameterType = new SqliteParameter("@TYPE", System.Data.DbType.Int32);
                        var parameterDecimals = new SqliteParameter("@DECIMALS", System.Data.DbType.Int32);
                        var parameterChar = new SqliteParameter("@CHAR", System.Data.DbType.String);
                        cmd.Parameters.Add(parameterId);
                        cmd.Parameters.Add(parameterMaskId);
                        cmd.Parameters.Add(parameterNumber);
                        cmd.Parameters.Add(parameterLength);
                        cmd.Parameters.Add(parameterType);
                        cmd.Parameters.Add(parameterDecimals);
                        cmd.Parameters.Add(parameterChar);
                        // Preparing once lets the loop reuse one compiled statement and change
                        // only parameter values per segment.
                        cmd.Prepare();

                        foreach (var barcodeMaskSegment in barcodeMaskSegments)
                        {
                            // For a deleted segment only Id is used. Its other fields are ignored.
                            if (barcodeMaskSegment.Del)
                            {
                                Delete(barcodeMaskSegment.Id, conn);
                            }
                            else
                            {
                                parameterId.Value = barcodeMaskSegment.Id;
                                // MASK_ID stores the segment's MaskId, and NUMBER stores its
                                // Number.
                                parameterMaskId.Value = barcodeMaskSegment.MaskId;
                                parameterNumber.Value = barcodeMaskSegment.Number;
                                parameterLength.Value = barcodeMaskSegment.Length;
                                // SegmentType is written to the TYPE column.
                                parameterType.Value = barcodeMaskSegment.SegmentType;
                                parameterDecimals.Value = barcodeMaskSegment.Decimals;
                                parameterChar.Value = barcodeMaskSegment.Char;

                                cmd.ExecuteNonQuery();
                            }
                        }
                        // If any segment throws first, the commit is skipped and disposing the
                        // transaction rolls back the batch.
                        transaction.Commit();
                        cmd.Dispose();
                    }
                    transaction.Dispose();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Uses the caller's open connection.
        /// </summary>
        private void Delete(int Id, SqliteConnection conn)
        {            
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // The integer Id is formatted into a quoted literal. For example, Id 7 gives
                // "where ID = '7'".
                cmd.CommandText = string.Format("delete from BARCODEMASKSEGMENTTABLE where ID = '{0}'", Id);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
