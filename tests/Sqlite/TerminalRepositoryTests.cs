/*
 * Imports a store, a terminal and one staff member, then reads them back through
 * TerminalRepository. The staff row is expected to carry its store's description. Ids that were
 * never imported are expected to give the UnknownStaff, UnknownStore and UnknownTerminal objects.
 * A second test stores system settings by key and expects a later save to replace an earlier
 * value. It also expects keys and values to be trimmed and a missing key to read as an empty
 * string.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.SystemSettings;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals;
using Xunit;

namespace Tests.Sqlite
{
    public class TerminalRepositoryTests : SqliteTest
    {
        [Fact]
        public void TerminalStoreAndStaff_ComeBackAsImported_UnknownIdsAsUnknown()
        {
            new StoreImportRepository().Save(new List<Store> { new Store("S1") { Description = "Main Street" } });
            new TerminalImportRepository().Save(new List<Terminal> { new Terminal("T1") { Description = "Handheld", ShowNumPad = true } });
            // StoreId S1 links the staff member to the store saved above, whose description the
            // loaded staff.Store must show.
            new StaffImportRepository().Save(new List<ReplStaff> { new ReplStaff { Id = "1001", FirstName = "Anna", Password = "pw", InventoryActive = true, InventoryMainMenuId = "MAIN", StoreId = "S1" } });
            var repository = new TerminalRepository();

            var staff = repository.StaffGetById("1001");
            Assert.Equal("pw", staff.Password);
            Assert.True(staff.InventoryActive);
            Assert.Equal("MAIN", staff.InventoryMainMenuId);
            Assert.Equal("Main Street", staff.Store.Description);
            Assert.Equal("Anna", Assert.Single(repository.GetStaffNames()).FirstName);
            Assert.True(repository.TerminalGetById("T1").ShowNumPad);
            Assert.Equal("Main Street", Assert.Single(repository.StoresGetAll()).Description);
            Assert.IsType<UnknownStaff>(repository.StaffGetById("9"));
            Assert.IsType<UnknownStore>(repository.StoreGetById("9"));
            Assert.IsType<UnknownTerminal>(repository.TerminalGetById("9"));
        }

        [Fact]
        public void SystemSettings_OverwriteByKeyAndMissingKeyGivesEmpty()
        {
            var repository = new SystemSettingsRepository();
            repository.ValueSave("Url", "http://a");
            // The second save uses the same key with a value ending in a space. The read below
            // returns this value without the space.
            repository.ValueSave("Url", "http://b ");

            // The key is looked up with spaces around it and is still found.
            Assert.Equal("http://b", repository.ValueGetByKey(" Url "));
            // A key that was never saved gives an empty string, not null.
            Assert.Equal("", repository.ValueGetByKey("Timeout"));
        }
    }
}
