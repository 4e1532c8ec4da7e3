/*
 * Upserts inventory locations through ImportTable. LOCATIONCODE is the primary key, so a repeated
 * code overwrites the name stored earlier.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated inventory locations into INVENTORYLOCATIONSTABLE.
    /// </summary>
    public class InventoryLocationsImportRepository
    {
        private string sqlInsert = "INSERT OR REPLACE INTO INVENTORYLOCATIONSTABLE(LOCATIONCODE, LOCATIONNAME) VALUES(@LOCATIONCODE, @LOCATIONNAME)";

        public void DeleteAll()
        {
            // Clears the table on its own connection, outside any Save transaction.
            ImportTable.DeleteAll("INVENTORYLOCATIONSTABLE");
        }

        public void Save(List<ReplInvLocation> locations)
        {
            // Code and Name map by position onto the two parameters.
            ImportTable.Save(locations, sqlInsert, new string[] { "@LOCATIONCODE", "@LOCATIONNAME" },
                             location => new object[] { location.Code, location.Name });
        }
    }
}
