using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated customers into CustomerTable, whose columns are named as Customer's
    /// properties so that search criteria can name them.
    /// </summary>
    public class CustomerImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO CustomerTable(Id, Name, Address, City, PhoneNumber)
VALUES(@Id, @Name, @Address, @City, @PhoneNumber)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("CustomerTable");
        }

        public void Save(List<ReplCustomer> customers)
        {
            ImportTable.Save(customers, sqlInsert, new string[] { "@Id", "@Name", "@Address", "@City", "@PhoneNumber" },
                             c => new object[] { c.Id, c.Name, c.Address, c.City, c.PhoneNumber });
        }
    }
}
