using System;
using System.Collections.Generic;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated terminals into TerminalTable; ShowNumpad is stored as 1 or 0.
    /// </summary>
    public class TerminalImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO TerminalTable(TerminalId, Description, ShowNumpad, LicenseKey)
VALUES(@TerminalId, @Description, @ShowNumpad, @LicenseKey)";

        public void DeleteAll()
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from TerminalTable", conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Upserts the terminals in one transaction; a null or empty list does nothing.
        /// </summary>
        public void Save(List<Terminal> terminals)
        {
            if (terminals == null || terminals.Count == 0) return;

            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;
                        SqliteParameter terminalId = cmd.Parameters.Add("@TerminalId", DbType.String);
                        SqliteParameter description = cmd.Parameters.Add("@Description", DbType.String);
                        SqliteParameter showNumpad = cmd.Parameters.Add("@ShowNumpad", DbType.Int32);
                        SqliteParameter licenseKey = cmd.Parameters.Add("@LicenseKey", DbType.String);
                        cmd.Prepare();

                        foreach (Terminal terminal in terminals)
                        {
                            terminalId.Value = terminal.Id;
                            description.Value = terminal.Description;
                            showNumpad.Value = Convert.ToInt32(terminal.ShowNumPad);
                            licenseKey.Value = terminal.LicenseKey;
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
