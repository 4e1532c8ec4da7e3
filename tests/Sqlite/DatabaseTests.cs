/*
 * Checks the two bulk deletes, DataImportRepository.DeleteMasterData and DB.DeleteCustomerVendor.
 * Each is expected to remove its own data together with the matching DataSync row and to leave
 * other data in place. Staff imported at the start is still readable after both calls.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Customers;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals;
using Xunit;

namespace Tests.Sqlite
{
    public class DatabaseTests : SqliteTest
    {
        [Fact]
        public void ImportedData_IsDeletedWithItsSyncRow_AndOtherDataStays()
        {
            new ItemImportRepository().Save(new List<ReplItem> { new ReplItem { Id = "I1", Description = "Coffee" } });
            new CustomerImportRepository().Save(new List<ReplCustomer> { new ReplCustomer { Id = "C1", Name = "Fjord Cafe" } });
            new StaffImportRepository().Save(new List<ReplStaff> { new ReplStaff { Id = "1001", FirstName = "Anna" } });
            var dataSyncs = new DataSyncRepository();
            dataSyncs.DataSyncSave(new DataSync(DataSyncCode.ItemRepl) { LastRecordKey = "K" });
            dataSyncs.DataSyncSave(new DataSync(DataSyncCode.Customer) { LastRecordKey = "K" });

            // Item rows and the ItemRepl sync row are removed, but the customer row is still there
            // afterwards, so this delete does not cover customers.
            new DataImportRepository().DeleteMasterData();
            // A removed item comes back as UnknownInventoryItem, not null.
            Assert.IsType<UnknownInventoryItem>(new ItemRepository().ItemGetById("I1"));
            Assert.Null(dataSyncs.DataSyncGetById(DataSyncCode.ItemRepl));
            Assert.Single(new CustomerRepository().CustomersGetAll());

            // Removes the customers and the Customer sync row. The staff row imported above must
            // still load afterwards.
            DB.DeleteCustomerVendor();
            Assert.Empty(new CustomerRepository().CustomersGetAll());
            Assert.Null(dataSyncs.DataSyncGetById(DataSyncCode.Customer));
            Assert.Equal("Anna", new TerminalRepository().StaffGetById("1001").FirstName);
        }
    }
}
