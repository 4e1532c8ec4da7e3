/*
 * Upserts staff records through ImportTable into StaffTable. StaffId is the primary key, so a
 * later record with the same id replaces the whole row.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated staff into StaffTable; InventoryActive is stored as 1 or 0.
    /// </summary>
    public class StaffImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO StaffTable(StaffId, Password, FirstName, LastName, InventoryActive, InventoryMainMenuId, StoreId)
VALUES(@StaffId, @Password, @FirstName, @LastName, @InventoryActive, @InventoryMainMenuId, @StoreId)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("StaffTable");
        }

        public void Save(List<ReplStaff> staff)
        {
            // The domain's Id feeds the StaffId column. The seven values must stay in the same
            // order as the seven parameter names, because ImportTable binds them by position.
            ImportTable.Save(staff, sqlInsert,
                             new string[] { "@StaffId", "@Password", "@FirstName", "@LastName", "@InventoryActive", "@InventoryMainMenuId", "@StoreId" },
                             s => new object[] { s.Id, s.Password, s.FirstName, s.LastName, s.InventoryActive, s.InventoryMainMenuId, s.StoreId });
        }
    }
}
