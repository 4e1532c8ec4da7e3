/*
 * Upserts stores through ImportTable. StoreId is the primary key, so importing a store again
 * overwrites its stored name rather than adding a row.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Setup;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated stores into StoreTable; the store's Description goes into Name.
    /// </summary>
    public class StoreImportRepository
    {
        private string sqlInsert = "INSERT OR REPLACE INTO StoreTable(StoreId, Name) VALUES(@StoreId, @Name)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("StoreTable");
        }

        public void Save(List<Store> stores)
        {
            // Id feeds StoreId. A null or empty list returns before any connection is opened,
            // leaving the table untouched.
            ImportTable.Save(stores, sqlInsert, new string[] { "@StoreId", "@Name" },
                             store => new object[] { store.Id, store.Description });
        }
    }
}
