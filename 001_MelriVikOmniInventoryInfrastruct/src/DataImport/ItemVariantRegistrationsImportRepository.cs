/*
 * Applies a page of item variant registrations to ITEMVARIANTREGISTRATIONTABLE in the database
 * named by SqlMobileHelper.ConnectionStringForReplication. Save loops over the page once, sending
 * a record flagged IsDeleted to the private Delete helper and upserting any other record through
 * one prepared command with nine rebound parameters. Deletes and upserts run on the same
 * connection while Save's single transaction is open, and that transaction is committed after the
 * last record. DeleteAll clears the whole table on a separate connection.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Keeps no state between calls beyond the insert text; each method opens or receives its own
    /// connection.
    /// </summary>
    public class ItemVariantRegistrationsImportRepository
    {        
        /// <summary>
        /// INSERT OR REPLACE replaces a row that collides on a unique or primary key of the table,
        /// so resending a registration updates it instead of adding a second row.
        /// </summary>
        private string sqlInsert = @"INSERT OR REPLACE INTO ITEMVARIANTREGISTRATIONTABLE(ITEMID,CODE,VARIANT,VARIANTDIMENSION1,VARIANTDIMENSION2,VARIANTDIMENSION3,VARIANTDIMENSION4,VARIANTDIMENSION5,VARIANTDIMENSION6) 
 VALUES(@ITEMID,@CODE,@VARIANT,@VARIANTDIMENSION1,@VARIANTDIMENSION2,@VARIANTDIMENSION3,@VARIANTDIMENSION4,@VARIANTDIMENSION5,@VARIANTDIMENSION6)";

        /// <summary>
        /// Empties the table in one statement on its own connection, outside any transaction that
        /// Save opens.
        /// </summary>
        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from ITEMVARIANTREGISTRATIONTABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        public void Save(List<ReplItemVariantRegistration> itemVariantRegistrationList)
        {
            // A null or empty page returns before any connection is opened.
            if (itemVariantRegistrationList == null || itemVariantRegistrationList.Count == 0) return;

            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();

                // One transaction covers the whole page; an exception on any row leaves Commit
                // unreached.
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;

                        SqliteParameter itemId = new SqliteParameter("@ITEMID", DbType.String);
                        SqliteParameter code = new SqliteParameter("@CODE", DbType.String);
                        SqliteParameter variant = new SqliteParameter("@VARIANT", DbType.String);
                        SqliteParameter variantDimension1 = new SqliteParameter("@VARIANTDIMENSION1", DbType.String);
                        SqliteParameter variantDimension2 = new SqliteParameter("@VARIANTDIMENSION2", DbType.String);
                        SqliteParameter variantDimension3 = new SqliteParameter("@VARIANTDIMENSION3", DbType.String);
                        SqliteParameter variantDimension4 = new SqliteParameter("@VARIANTDIMENSION4", DbType.String);
                        SqliteParameter variantDimension5 = new SqliteParameter("@VARIANTDIMENSION5", DbType.String);
                        SqliteParameter variantDimension6 = new SqliteParameter("@VARIANTDIMENSION6", DbType.String);

                        cmd.Parameters.Add(itemId);
                        cmd.Parameters.Add(code);
                        cmd.Parameters.Add(variant);
                        cmd.Parameters.Add(variantDimension1);
                        cmd.Parameters.Add(variantDimension2);
                        cmd.Parameters.Add(variantDimension3);
                        cmd.Parameters.Add(variantDimension4);
                        cmd.Parameters.Add(variantDimension5);
                        cmd.Parameters.Add(variantDimension6);

                        // Prepared once after all nine parameters are added; the loop only changes
                        // their values.
                        cmd.Prepare();

                        foreach (var itemVariantRegistration in itemVariantRegistrationList)
                        {
                            if (itemVariantRegistration.IsDeleted)
                            {
                                // A delete matches on the item and all six variant dimensions.
                                Delete(itemVariantRegistration.ItemId,
                                       itemVariantRegistration.VariantDimension1,
                                       itemVariantRegistration.VariantDimension2,
                                       itemVariantRegistration.VariantDimension3,
                                       itemVariantRegistration.VariantDimension4,
                                       itemVariantRegistration.VariantDimension5,
                                       itemVariantRegistration.VariantDimension6, conn);
                            }
                            else
                            {
                                itemId.Value = itemVariantRegistration.ItemId;
                                // CODE is filled from FrameworkCode and VARIANT from VariantId;
                                // the column and property names differ, so keep this mapping in
                                // step.
                                code.Value = itemVariantRegistration.FrameworkCode;
                                variant.Value = itemVariantRegistration.VariantId;
                                // A null dimension is stored as NULL, which is why the delete
                                // compares dimensions with IS.
                                variantDimension1.Value = itemVariantRegistration.VariantDimension1;
                                variantDimension2.Value = itemVariantRegistration.VariantDimension2;
                                variantDimension3.Value = itemVariantRegistration.VariantDimension3;
                                variantDimension4.Value = itemVariantRegistration.VariantDimension4;
                                variantDimension5.Value = itemVariantRegistration.VariantDimension5;
                                variantDimension6.Value = itemVariantRegistration.VariantDimension6;

                                cmd.ExecuteNonQuery();
                            }
                        }

                        // Runs only after the loop finishes with no exception, making the page's
                        // deletes and upserts visible together.
                        dbTrans.Commit();
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes the rows matching the item ID and dimensions 1 to 6 on the connection passed in.
        /// A null dimension is bound as NULL and matches the NULL that the insert stored.
        /// </summary>
        private void Delete(string Id, string variantDimension1, string variantDimension2, string variantDimension3, string variantDimension4, string variantDimension5, string variantDimension6, SqliteConnection conn)
        {
            // The match ignores CODE and VARIANT, so every row with this item and these six
            // dimensions is removed whatever those two columns hold.
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // IS compares NULL with NULL as equal, where = never matches a NULL column.
                cmd.CommandText = "delete from ITEMVARIANTREGISTRATIONTABLE where ITEMID=@ITEMID AND VARIANTDIMENSION1 IS @VARIANTDIMENSION1 AND VARIANTDIMENSION2 IS @VARIANTDIMENSION2 AND VARIANTDIMENSION3 IS @VARIANTDIMENSION3 AND VARIANTDIMENSION4 IS @VARIANTDIMENSION4 AND VARIANTDIMENSION5 IS @VARIANTDIMENSION5 AND VARIANTDIMENSION6 IS @VARIANTDIMENSION6";
                // Unlike the dimensions, a null Id becomes the empty string and is compared with
                // =; for item 'A' with dimension 1 'RED' and the rest null, the statement removes
                // rows where ITEMID = 'A', VARIANTDIMENSION1 IS 'RED' and dimensions 2 to 6 are
                // NULL.
                cmd.Parameters.Add(new SqliteParameter("@ITEMID", DbType.String) { Value = Id ?? string.Empty });
                cmd.Parameters.Add(new SqliteParameter("@VARIANTDIMENSION1", DbType.String) { Value = variantDimension1 });
                cmd.Parameters.Add(new SqliteParameter("@VARIANTDIMENSION2", DbType.String) { Value = variantDimension2 });
                cmd.Parameters.Add(new SqliteParameter("@VARIANTDIMENSION3", DbType.String) { Value = variantDimension3 });
                cmd.Parameters.Add(new SqliteParameter("@VARIANTDIMENSION4", DbType.String) { Value = variantDimension4 });
                cmd.Parameters.Add(new SqliteParameter("@VARIANTDIMENSION5", DbType.String) { Value = variantDimension5 });
                cmd.Parameters.Add(new SqliteParameter("@VARIANTDIMENSION6", DbType.String) { Value = variantDimension6 });
                cmd.ExecuteNonQuery();
            }
        }
    }
}
