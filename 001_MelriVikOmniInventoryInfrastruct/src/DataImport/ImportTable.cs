using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// The plumbing the import repositories share: a table cleared on its own connection, and a
    /// batch upserted through one prepared command inside one transaction.
    /// </summary>
    internal static class ImportTable
    {
        internal static void DeleteAll(string table)
        {
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("delete from " + table, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Runs sqlInsert once per row with the row's values bound, in order, to parameterNames;
        /// each value is bound by its own type (a bool as 1 or 0). A null or empty list does
        /// nothing, and a failure commits none of the batch.
        /// </summary>
        internal static void Save<T>(List<T> rows, string sqlInsert, string[] parameterNames, Func<T, object[]> values)
        {
            if (rows == null || rows.Count == 0) return;

            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionStringForReplication))
            {
                conn.Open();
                using (SqliteTransaction dbTrans = conn.BeginTransaction())
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlInsert;
                        cmd.Transaction = dbTrans;
                        SqliteParameter[] parameters = new SqliteParameter[parameterNames.Length];
                        for (int i = 0; i < parameterNames.Length; i++)
                        {
                            parameters[i] = cmd.Parameters.Add(parameterNames[i], DbType.Object);
                        }
                        cmd.Prepare();

                        foreach (T row in rows)
                        {
                            object[] rowValues = values(row);
                            for (int i = 0; i < parameters.Length; i++)
                            {
                                parameters[i].Value = rowValues[i];
                            }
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
