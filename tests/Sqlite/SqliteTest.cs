using System;
using System.IO;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database;
using Xunit;

namespace Tests.Sqlite
{
    /// <summary>
    /// Each test runs on its own database file in the temp folder. The path is a static of
    /// SqlMobileHelper, so every test that touches the database belongs to the "Database" collection.
    /// </summary>
    [Collection("Database")]
    public abstract class SqliteTest : IDisposable
    {
        protected SqliteTest()
        {
            SqlMobileHelper.DatabaseFilePath = Path.Combine(Path.GetTempPath(), "inventory-" + Guid.NewGuid().ToString("N") + ".db3");
            DB.CreateDatabase();
        }

        public void Dispose()
        {
            DB.DeleteDatabase();
        }
    }
}
