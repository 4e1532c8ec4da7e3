/*
 * Writes a page of menu line records into MENULINETABLE through SqlMobileHelper.ConnectionString.
 * Save may first call DeleteAll, which opens, runs and closes its own connection, and only then
 * opens a second connection with one transaction and one prepared upsert of sixteen rebound
 * parameters. Because the clear and the inserts use separate connections, the clear is already in
 * the database before any line is written.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using Mono.Data.Sqlite;
using System.Data;


namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    public class MenuLinesImportRepository
    {        
        /// <summary>
        /// INSERT OR REPLACE lets a line that collides on a unique or primary key replace the
        /// stored row.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO MENULINETABLE(MENUID,LINEID,TEXT,CODETYPE,CODE,BITMAP,STATUS,ORIGINALCODETYPE,MASKTYPE,MASKGROUPID,MASKID,VENDORID,CUSTOMERID,LOCATIONCODE,CARDVIEW,ITEMID) 
VALUES(@MENUID,@LINEID,@TEXT,@CODETYPE,@CODE,@BITMAP,@STATUS,@ORIGINALCODETYPE,@MASKTYPE,@MASKGROUPID,@MASKID,@VENDORID,@CUSTOMERID,@LOCATIONCODE,@CARDVIEW,@ITEMID)
";
        /// <summary>
        /// Empties the table on a separate connection; Save calls it when deleteall is true, and as
        /// a public method it can also be called directly.
        /// </summary>
        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from MENULINETABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        public void Save(List<ReplInvMenuLine> menuLineList, bool deleteall)
        {
            // The early return comes before the deleteall check, so a null or empty page with
            // deleteall set to true leaves the existing lines in place.
            if (menuLineList == null || menuLineList.Count == 0) return;

            // DeleteAll runs outside the transaction below; if a later insert throws, the table
            // stays cleared and the page is not committed.
            if (deleteall)
                DeleteAll();
       
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();

                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;

                        SqliteParameter menuid = new SqliteParameter("@MENUID", DbType.String);
                        SqliteParameter lineId = new SqliteParameter("@LINEID", DbType.String);
                        SqliteParameter text = new SqliteParameter("@TEXT", DbType.String);
                        SqliteParameter codeType = new SqliteParameter("@CODETYPE", DbType.String);
                        SqliteParameter code = new SqliteParameter("@CODE", DbType.String);
                        SqliteParameter bitmap = new SqliteParameter("@BITMAP", DbType.String);
                        SqliteParameter status = new SqliteParameter("@STATUS", DbType.String);
                        SqliteParameter originalCodeType = new SqliteParameter("@ORIGINALCODETYPE", DbType.String);
                        SqliteParameter maskType = new SqliteParameter("@MASKTYPE", DbType.String);
                        SqliteParameter maskGroupId = new SqliteParameter("@MASKGROUPID", DbType.String);
                        SqliteParameter maskId = new SqliteParameter("@MASKID", DbType.String);
                        SqliteParameter vendorId = new SqliteParameter("@VENDORID", DbType.String);
                        SqliteParameter customerId = new SqliteParameter("@CUSTOMERID", DbType.String);
                        SqliteParameter locationCode = new SqliteParameter("@LOCATIONCODE", DbType.String);
                        SqliteParameter cardViewId = new SqliteParameter("@CARDVIEW", DbType.String);
                        SqliteParameter itemId = new SqliteParameter("@ITEMID", DbType.String);

                        cmd.Parameters.Add(menuid);
                        cmd.Parameters.Add(lineId);
                        cmd.Parameters.Add(text);
                        cmd.Parameters.Add(codeType);
                        cmd.Parameters.Add(code);
                        cmd.Parameters.Add(bitmap);
                        cmd.Parameters.Add(status);
                        cmd.Parameters.Add(originalCodeType);
                        cmd.Parameters.Add(maskType);
                        cmd.Parameters.Add(maskGroupId);
                        cmd.Parameters.Add(maskId);
                        cmd.Parameters.Add(vendorId);
                        cmd.Parameters.Add(customerId);
                        cmd.Parameters.Add(locationCode);
                        cmd.Parameters.Add(cardViewId);
                        cmd.Parameters.Add(itemId);

                        // Prepared once after all sixteen parameters are added; the loop only
                        // swaps values.
                        cmd.Prepare();

                        foreach (var line in menuLineList)
                        {
                            menuid.Value = line.MenuId;
                            lineId.Value = line.LineId;
                            text.Value = line.Text;
                            // CODETYPE receives LineType while ORIGINALCODETYPE receives CodeType;
                            // the names cross, so keep both lines in step when changing either
                            // column.
                            codeType.Value = line.LineType;
                            originalCodeType.Value = line.CodeType;
                            code.Value = line.Code;
                            bitmap.Value = line.Bitmap;
                            status.Value = line.Status;
                            maskType.Value = line.MaskType;
                            maskGroupId.Value = line.MaskGroupId;
                            maskId.Value = line.MaskId;
                            vendorId.Value = line.VendorId;
                            customerId.Value = line.CustomerId;
                            locationCode.Value = line.LocationCode;
                            // CardViewId is the only value mapped from null to an empty string;
                            // every other null property is stored as NULL.
                            cardViewId.Value = line.CardViewId != null ? line.CardViewId : string.Empty;
                            itemId.Value = line.ItemNo;

                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Commits the page in one step once every line was written without an
                    // exception.
                    dbTrans.Commit();
                }

                conn.Close();
            }
        }
    }
}
