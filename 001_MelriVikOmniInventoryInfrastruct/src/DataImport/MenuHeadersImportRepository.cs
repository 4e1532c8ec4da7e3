using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes menu headers into MENUHEADERTABLE, always replacing the whole table on each save.
    /// </summary>
    public class MenuHeadersImportRepository
    {        
        private string sqlInsert = @"
INSERT OR REPLACE INTO MENUHEADERTABLE(MENUID,TITLE,BITMAP) 
VALUES(@MENUID,@TITLE,@BITMAP)
";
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
        /// Replaces all menu headers. A null or empty list returns early and leaves the current
        /// headers in place.
        /// </summary>
        public void Save(List<ReplInvMenu> menuHeaderList)
        {
            if (menuHeaderList == null || menuHeaderList.Count == 0) return;

            // The clear runs and commits before the connection and transaction below exist, so a
            // failed insert leaves no headers at all.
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

                        SqliteParameter code = new SqliteParameter("@MENUID", DbType.String);
                        SqliteParameter description = new SqliteParameter("@TITLE", DbType.String);
                        SqliteParameter bitmap = new SqliteParameter("@BITMAP", DbType.String);

                        cmd.Parameters.Add(code);
                        cmd.Parameters.Add(description);
                        cmd.Parameters.Add(bitmap);

                        cmd.Prepare();

                        foreach (var line in menuHeaderList)
                        {
                            // Both the key and the title have their quotes doubled, so a code such
                            // as A'1 is stored as A''1. Lookups by the original code have to take
                            // this into account.
                            if (!string.IsNullOrEmpty(line.Code) && line.Code.Contains("'"))
                                line.Code = line.Code.Replace("'", "''");

                            if (!string.IsNullOrEmpty(line.Text) && line.Text.Contains("'"))
                                line.Text = line.Text.Replace("'", "''");

                            code.Value = line.Code;
                            description.Value = line.Text;
                            bitmap.Value = line.Bitmap;
                            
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
