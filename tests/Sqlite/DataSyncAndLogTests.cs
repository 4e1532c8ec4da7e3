/*
 * Checks the replication bookkeeping kept by DataSyncRepository and the log kept by LogRepository.
 * Saving a second DataSync with the same code replaces the first, and lookups can be narrowed by
 * DataUpdateType. The last-updated flag decides what DataSyncGetLast returns until
 * ClearLastUpdatedFlag resets it. The log test writes an aged row with plain SQL, so one row is
 * older than the cut-off, then checks newest-first reads and age-based clearing.
 */
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests.Sqlite
{
    public class DataSyncAndLogTests : SqliteTest
    {
        [Fact]
        public void DataSync_IsSavedReadByCodeAndAsLast_AndTheFlagIsCleared()
        {
            var repository = new DataSyncRepository();
            // Both saves use ItemRepl, so the second is expected to overwrite the first. The reads
            // below see Count 5 and key K5, and DataSyncGetAll holds a single row.
            repository.DataSyncSave(new DataSync(DataSyncCode.ItemRepl) { Count = 1, DataUpdateType = DataUpdateType.InfoOnly, LastRecordKey = "K1", LastRowUpdated = true });
            repository.DataSyncSave(new DataSync(DataSyncCode.ItemRepl) { Count = 5, TotalCount = 5, DataUpdateType = DataUpdateType.Full, LastRecordKey = "K5", LastRowUpdated = true, InitialReplicationDone = true });

            var byCode = repository.DataSyncGetById(DataSyncCode.ItemRepl);
            Assert.Equal(5, byCode.Count);
            Assert.Equal("K5", byCode.LastRecordKey);
            Assert.True(byCode.InitialReplicationDone);
            Assert.NotNull(byCode.CreateDate);
            Assert.NotNull(repository.DataSyncGetById(DataSyncCode.ItemRepl, DataUpdateType.Full));
            // The stored row now has type Full, so filtering by InfoOnly finds nothing, even
            // though an InfoOnly row was saved first.
            Assert.Null(repository.DataSyncGetById(DataSyncCode.ItemRepl, DataUpdateType.InfoOnly));
            Assert.Single(repository.DataSyncGetAll());
            Assert.Equal(DataSyncCode.ItemRepl.ToString(), repository.DataSyncGetLast().Id);

            // Once the flag is cleared no row counts as last updated, so DataSyncGetLast returns
            // null rather than falling back to an older row.
            repository.ClearLastUpdatedFlag();
            Assert.Null(repository.DataSyncGetLast());
        }

        [Fact]
        public void Logs_AreSavedReadNewestFirstAndOldOnesCleared()
        {
            var repository = new LogRepository();
            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                // The row is dated ten days back in local time. This gives LogClearOlderThan(3)
                // below something to remove, while the row saved through LogSave must survive it.
                new SqliteCommand("insert into LogTable(LogLevel, Source, Message, StackTrace, Exception, SentToWs, CreatedBy, CreateDate) values (1, 'old', '', '', '', 0, '', datetime('now', 'localtime', '-10 days'))", conn).ExecuteNonQuery();
            }
            repository.LogSave(new Log("") { LogLevel = 3, Source = "new", Message = "failed" });

            Assert.Equal(2, repository.LogGetLastRows(5).Count);
            // Asking for a single row returns the one saved most recently, so LogGetLastRows
            // orders newest first.
            var last = Assert.Single(repository.LogGetLastRows(1));
            Assert.Equal("new", last.Source);
            Assert.Equal(3, last.LogLevel);

            repository.LogClearOlderThan(3);
            Assert.Equal("new", Assert.Single(repository.LogGetLastRows(5)).Source);
        }
    }
}
