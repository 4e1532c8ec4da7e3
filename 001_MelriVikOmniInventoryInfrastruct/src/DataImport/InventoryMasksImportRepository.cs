/*
 * Copies a page of mask records into the MASKTABLE table of the local SQLite database through an
 * upsert. DeleteAll and Save each open their own connection from SqlMobileHelper.ConnectionString,
 * so both act on the same database and share no state but the SQL text. Save wraps the whole page
 * in one transaction and runs one prepared command whose thirteen parameters are built once and
 * rebound for each record.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using Mono.Data.Sqlite;
using System.Data;
using System;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes counting templates (masks) from the central system into MASKTABLE. Each save upserts
    /// one page; the caller clears the table before a fresh full load.
    /// </summary>
    public class InventoryMasksImportRepository
    {        
        /// <summary>
        /// INSERT OR REPLACE makes a record that collides with an existing row on a unique or
        /// primary key of MASKTABLE delete that row and take its place, so sending the same mask
        /// twice leaves one row holding the newer values.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO MASKTABLE(MASKID,DESCRIPTION,STOREID,TYPE,UNIT,VENDORID,GROUPID,USEAREA,ENTRYTYPE,QUANTITYMETHOD,QUICKSCANQUANTITY,SEARCHFORITEMBY,PRODUCTGROUPFILTER) 
VALUES(@MASKID,@DESCRIPTION,@STOREID,@TYPE,@UNIT,@VENDORID,@GROUPID,@USEAREA,@ENTRYTYPE,@QUANTITYMETHOD,@QUICKSCANQUANTITY,@SEARCHFORITEMBY, @PRODUCTGROUPFILTER)
";

        /// <summary>
        /// Removes every row in one statement with no transaction of its own, on a connection it
        /// opens and closes itself, so nothing from Save is needed first.
        /// </summary>
        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from MASKTABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Upserts the given templates. A null or empty list returns without a change.
        /// </summary>
        public void Save(List<ReplInvMask> maskList)
        {
            if (maskList == null || maskList.Count == 0) return;
       
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();

                // With one transaction for the page, SQLite commits once instead of once per row;
                // if any insert throws, Commit below is never reached and the page is not
                // committed.
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;

                        // Parameters are created and added once, and the loop only swaps their
                        // Value, so the prepared statement is reused for every record.
                        SqliteParameter no = new SqliteParameter("@MASKID", DbType.String);
                        SqliteParameter description = new SqliteParameter("@DESCRIPTION", DbType.String);
                        SqliteParameter storeId = new SqliteParameter("@STOREID", DbType.String);
                        SqliteParameter type = new SqliteParameter("@TYPE", DbType.String);
                        SqliteParameter unit = new SqliteParameter("@UNIT", DbType.String);
                        SqliteParameter vendorId = new SqliteParameter("@VENDORID", DbType.String);
                        SqliteParameter groupId = new SqliteParameter("@GROUPID", DbType.String);
                        SqliteParameter useArea = new SqliteParameter("@USEAREA", DbType.Int32); //boolean
                        SqliteParameter entryType = new SqliteParameter("@ENTRYTYPE", DbType.String);
                        SqliteParameter quantityMethod = new SqliteParameter("@QUANTITYMETHOD", DbType.String);
                        SqliteParameter quickDefaultQuantity = new SqliteParameter("@QUICKSCANQUANTITY", DbType.Decimal);
                        SqliteParameter searchForItemBy = new SqliteParameter("@SEARCHFORITEMBY", DbType.Int32);
                        SqliteParameter productGroupFilter = new SqliteParameter("@PRODUCTGROUPFILTER", DbType.String);

                        cmd.Parameters.Add(no);
                        cmd.Parameters.Add(description);
                        cmd.Parameters.Add(storeId);
                        cmd.Parameters.Add(type);
                        cmd.Parameters.Add(unit);
                        cmd.Parameters.Add(vendorId);
                        cmd.Parameters.Add(groupId);
                        cmd.Parameters.Add(useArea);
                        cmd.Parameters.Add(entryType);
                        cmd.Parameters.Add(quantityMethod);
                        cmd.Parameters.Add(quickDefaultQuantity);
                        cmd.Parameters.Add(searchForItemBy);
                        cmd.Parameters.Add(productGroupFilter);

                        // Compiles the statement once, after all thirteen parameters are in place.
                        cmd.Prepare();

                        foreach (var mask in maskList)
                        {
                            no.Value = mask.SeqNumber;
                            description.Value = mask.Description;
                            storeId.Value = mask.StoreId;
                            // TYPE receives EntryType here while ENTRYTYPE receives TypeOfEntering
                            // below; the names cross, so keep this mapping when changing either
                            // column.
                            type.Value = mask.EntryType;
                            unit.Value = mask.Unit;
                            vendorId.Value = mask.VendorNo;
                            groupId.Value = mask.DocumentGroup;
                            // Convert.ToInt32 of the bool from SqlMobileHelper.ToBool stores 1 for
                            // true and 0 for false in the Int32 parameter.
                            useArea.Value = Convert.ToInt32(SqlMobileHelper.ToBool(mask.UseArea));
                            entryType.Value = mask.TypeOfEntering;
                            quantityMethod.Value = mask.QuantityMethod;
                            // This conversion and the one on the next line throw on a value
                            // Convert cannot turn into a number, which ends the loop before
                            // Commit.
                            quickDefaultQuantity.Value = Convert.ToDecimal(mask.QuickDefaultQuantity);
                            searchForItemBy.Value = Convert.ToInt32(mask.SearchForItemBy);
                            productGroupFilter.Value = mask.ProductGroupFilter;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Reached only after every record ran without an exception, so the whole page
                    // becomes visible at once.
                    dbTrans.Commit();
                }

                conn.Close();
            }
        }
    }
}
