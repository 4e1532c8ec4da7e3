/*
 * Upserts vendors through ImportTable. VendorId is the primary key, so a repeated vendor replaces
 * its stored name.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated vendors into VendorTable.
    /// </summary>
    public class VendorImportRepository
    {
        private string sqlInsert = "INSERT OR REPLACE INTO VendorTable(VendorId, Name) VALUES(@VendorId, @Name)";

        public void DeleteAll()
        {
            // DB.DeleteCustomerVendor also empties VendorTable and removes its sync row as well,
            // which this method leaves in place.
            ImportTable.DeleteAll("VendorTable");
        }

        public void Save(List<ReplVendor> vendors)
        {
            ImportTable.Save(vendors, sqlInsert, new string[] { "@VendorId", "@Name" },
                             vendor => new object[] { vendor.Id, vendor.Name });
        }
    }
}
