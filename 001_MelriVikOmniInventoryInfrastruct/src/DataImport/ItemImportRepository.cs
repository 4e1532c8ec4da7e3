/*
 * Applies a page of item records to ITEMTABLE in the database named by
 * SqlMobileHelper.ConnectionStringForReplication. Save walks the list once: a record flagged
 * IsDeleted is removed through the private Delete helper on the same open connection, and any
 * other record is upserted through one prepared command whose parameters are rebound per record.
 * Both kinds of change run while Save's one transaction is open, and that transaction is committed
 * after the last record. DeleteAll empties the table on a connection of its own.
 */
using System;
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using Mono.Data.Sqlite;
using System.Data;
using System.Globalization;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    public class ItemImportRepository
    {

        /// <summary>
        /// INSERT OR REPLACE overwrites an existing row that collides on a unique or primary key,
        /// so a changed item is written over its old row rather than added beside it.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO ITEMTABLE(ITEMID,DESCRIPTION,SEARCHTEXT,PRODUCTGROUPCODE,BASEUNITOFMEASURE,PURCHASEUNITOFMEASURE,SALESUNITOFMEASURE,VENDORID,VENDORITEMID,SCALEITEM) 
VALUES(@ITEMID,@DESCRIPTION,@SEARCHTEXT,@PRODUCTGROUPCODE,@BASEUNITOFMEASURE,@PURCHASEUNITOFMEASURE,@SALESUNITOFMEASURE,@VENDORID,@VENDORITEMID,@SCALEITEM)
";
        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from ITEMTABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
         
        public void Save(List<ReplItem> itemList)
        {            
            // Returns before opening a connection, so a null or empty page changes nothing.
            if (itemList == null || itemList.Count == 0) return;
       
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();

                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;
         
                        SqliteParameter itemid = new SqliteParameter("@ITEMID", DbType.String);
                        SqliteParameter description = new SqliteParameter("@DESCRIPTION", DbType.String);
                        SqliteParameter searchdescription = new SqliteParameter("@SEARCHTEXT", DbType.String);
                        SqliteParameter productGroupCode = new SqliteParameter("@PRODUCTGROUPCODE", DbType.String);
                        SqliteParameter baseUnitOfMeasure = new SqliteParameter("@BASEUNITOFMEASURE", DbType.String);
                        SqliteParameter purchUnitOfMeasure = new SqliteParameter("@PURCHASEUNITOFMEASURE", DbType.String);
                        SqliteParameter salesUnitOfMeasure = new SqliteParameter("@SALESUNITOFMEASURE", DbType.String);
                        SqliteParameter vendorId = new SqliteParameter("@VENDORID", DbType.String);
                        SqliteParameter vendorItemId = new SqliteParameter("@VENDORITEMID", DbType.String);
                        SqliteParameter scaleItem = new SqliteParameter("@SCALEITEM", DbType.Int16);

                        cmd.Parameters.Add(itemid);
                        cmd.Parameters.Add(description);
                        cmd.Parameters.Add(searchdescription);
                        cmd.Parameters.Add(productGroupCode);
                        cmd.Parameters.Add(baseUnitOfMeasure);
                        cmd.Parameters.Add(purchUnitOfMeasure);
                        cmd.Parameters.Add(salesUnitOfMeasure);
                        cmd.Parameters.Add(vendorId);
                        cmd.Parameters.Add(vendorItemId);
                        cmd.Parameters.Add(scaleItem);

                        // The command is prepared once; only the parameter values change inside
                        // the loop.
                        cmd.Prepare();

                        foreach (var item in itemList)
                        {
                            // Deleted records bypass the prepared insert; the helper builds its
                            // own command on the same connection.
                            if (item.IsDeleted)
                            {
                                Delete(item.Id, conn);
                            }
                            else
                            {
                                itemid.Value = item.Id;
                                description.Value = item.Description;
                                // SEARCHTEXT is the description in upper case, made with the
                                // invariant culture so the result does not depend on the device
                                // locale ("Cafe" becomes "CAFE"). A null description stays null.
                                searchdescription.Value = item.Description == null ? null : item.Description.ToUpper(CultureInfo.InvariantCulture);
                                productGroupCode.Value = item.ProductGroupId;
                                baseUnitOfMeasure.Value = item.BaseUnitOfMeasure;
                                purchUnitOfMeasure.Value = item.PurchUnitOfMeasure;
                                // The record's property is spelled SalseUnitOfMeasure; it feeds
                                // the SALESUNITOFMEASURE column.
                                salesUnitOfMeasure.Value = item.SalseUnitOfMeasure;
                                vendorId.Value = item.VendorId;
                                vendorItemId.Value = item.VendorItemId;
                                // The flag is stored as 1 for true and 0 for false, since
                                // Convert.ToInt16 of a bool yields those values.
                                scaleItem.Value = Convert.ToInt16(SqlMobileHelper.ToBool(item.ScaleItem)); 
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // Commits upserts and deletes together after the last record; an exception
                        // on any record skips this call.
                        dbTrans.Commit();
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Removes one item by key using the caller's connection rather than opening one, so it
        /// must be called while that connection is open.
        /// </summary>
        private void Delete (string Id, SqliteConnection conn)
        {
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "delete from ITEMTABLE where ITEMID = @ITEMID";
                // A null Id is bound as an empty string, so it removes only a row whose ITEMID is
                // the empty string; plain = would not match a NULL column anyway.
                cmd.Parameters.Add(new SqliteParameter("@ITEMID", DbType.String) { Value = Id ?? string.Empty });
                cmd.ExecuteNonQuery();
            }
        }
    }
}
