/*
 * Loads menu header records into MENUHEADERTABLE through SqlMobileHelper.ConnectionString.
 * DeleteAll and Save each open and close their own connection; Save binds three parameters once
 * and reruns one prepared upsert per record inside a single transaction.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes menu headers into MENUHEADERTABLE. Each save upserts one page; the caller clears the
    /// table before a fresh full load.
    /// </summary>
    public class MenuHeadersImportRepository
    {        
        /// <summary>
        /// INSERT OR REPLACE makes a header that collides on a unique or primary key overwrite the
        /// existing row.
        /// </summary>
        private string sqlInsert = @"
INSERT OR REPLACE INTO MENUHEADERTABLE(MENUID,TITLE,BITMAP) 
VALUES(@MENUID,@TITLE,@BITMAP)
";
        /// <summary>
        /// Removes all rows outside any transaction, on a connection of its own.
        /// </summary>
        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from MENUHEADERTABLE", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Upserts the given menu headers. A null or empty list returns early without a change.
        /// </summary>
        public void Save(List<ReplInvMenu> menuHeaderList)
        {
            if (menuHeaderList == null || menuHeaderList.Count == 0) return;

            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();

                // All rows of the page commit together; an exception on any record skips the
                // Commit below.
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;

                        SqliteParameter code = new SqliteParameter("@MENUID", DbType.String);
                        SqliteParameter description = new SqliteParameter("@TITLE", DbType.String);
                        SqliteParameter bitmap = new SqliteParameter("@BITMAP", DbType.String);

                        cmd.Parameters.Add(code);
                        cmd.Parameters.Add(description);
                        cmd.Parameters.Add(bitmap);

                        cmd.Prepare();

                        foreach (var menuHeader in menuHeaderList)
                        {
                            // MENUID comes from Code and TITLE from Text, as the column and
                            // property names differ.
                            code.Value = menuHeader.Code;
                            description.Value = menuHeader.Text;
                            bitmap.Value = menuHeader.Bitmap;
                            
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Runs only when every record was written without an exception.
                    dbTrans.Commit();
                }

                conn.Close();
            }
        }
    }
}
