/*
 * Imports two inventory masks, counting areas for mask 1 and an item, then checks MaskRepository,
 * JournalLineRepository and CountingAreaRepository against that data. The masks are saved in two
 * separate calls, with the area import between them, and both are expected to remain. Journal
 * lines are saved against a mask's id and read back through the mask's Journal. The areas report
 * how many lines, and how much quantity, were counted in them.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks;
using Xunit;

namespace Tests.Sqlite
{
    public class MaskRepositoryTests : SqliteTest
    {
        public MaskRepositoryTests()
        {
            // Two pages of one replication run: the second must not remove the first.
            new InventoryMasksImportRepository().Save(new List<ReplInvMask> { Mask("1", 1, true) });
            // Both areas belong to mask 1; mask 2 gets none.
            new CountingAreaImportRepository().Save(new List<ReplInvCountingArea> { Area("1", "A1", "Shelf A"), Area("1", "A2", "Shelf B") }, true);
            new InventoryMasksImportRepository().Save(new List<ReplInvMask> { Mask("2", 0, false) });
            new ItemImportRepository().Save(new List<ReplItem> { new ReplItem { Id = "I1", Description = "Coffee" } });
        }

        private static ReplInvMask Mask(string id, int type, bool useArea)
        {
            // The description carries an apostrophe, and the test expects it back unchanged.
            // EntryType 1 is expected to load as MaskType.CountingMask.
            return new ReplInvMask { SeqNumber = id, Description = "Anna's mask " + id, EntryType = type, UseArea = useArea };
        }

        private static ReplInvCountingArea Area(string maskId, string areaId, string name)
        {
            return new ReplInvCountingArea { MaskId = maskId, AreaId = areaId, AreaName = name };
        }

        private static JournalLine Line(string id, decimal qty, string areaId)
        {
            // Each line fetches item I1 from the item table, so the constructor's item import must
            // run before any line is built.
            return new JournalLine(id) { Item = new ItemRepository().ItemGetById("I1"), Qty = qty, AreaId = areaId, UnitOfMeasure = new UnitOfMeasure("PCS", 1m) };
        }

        [Fact]
        public void MasksGetAll_KeepsEveryPageAndFiltersByCriteria()
        {
            var repository = new MaskRepository();
            var query = new Query();
            // Filtering on Type equal to 1 keeps only mask 1, the one imported with EntryType 1.
            query.Criteria.Add(new Criterion("Type", CriteriaOperator.Equal, 1));

            Assert.Equal(2, repository.MasksGetAll(new Query()).Count);
            var counting = repository.MasksGetAll(query);
            Assert.Single(counting);
            Assert.Equal(MaskType.CountingMask, counting[0].Type);
            Assert.True(counting[0].UseArea);
            Assert.Equal("Anna's mask 1", counting[0].Description);
            Assert.IsType<UnknownMask>(repository.MaskGetById("9"));
        }

        [Fact]
        public void JournalLines_AreSavedUpdatedCountedAndDeleted()
        {
            var repository = new JournalLineRepository();
            repository.JournalLineSave(Line("1", 2m, "A1"), "1");
            repository.JournalLineSave(Line("2", 3m, "A1"), "1");
            repository.JournalLineUpdate(Line("1", 5m, "A1"), "1");

            var mask = new MaskRepository().MaskGetById("1");
            Assert.Equal(2, mask.Journal.JournalLines.Count);
            Assert.Equal(5m, mask.Journal.JournalLines.Find(l => l.Id == "1").Qty);
            // The item on a loaded line has its description filled in, not only its id.
            Assert.Equal("Coffee", mask.Journal.JournalLines[0].Item.Description);

            repository.JournalLineDelete(Line("2", 0m, null), "1");
            Assert.Equal(1, repository.JournalLinesGetCount("1"));
            repository.JournalLinesDeleteAll("1");
            Assert.Equal(0, repository.JournalLinesGetCount("1"));
        }

        [Fact]
        public void CountingAreas_CarryTheirCountsAndAreFoundByIdOrName()
        {
            var repository = new JournalLineRepository();
            repository.JournalLineSave(Line("1", 2m, "A1"), "1");
            repository.JournalLineSave(Line("2", 3m, "A1"), "1");
            repository.JournalLineSave(Line("3", 4m, "A1"), "2");

            var areas = new CountingAreaRepository().CountingAreasGetByMaskId("1");
            // Searching for "shelf b" is expected to find area A2, whose name is "Shelf B", so the
            // search ignores case. The last assert shows an area id is found as well.
            var found = new CountingAreaRepository().CountingAreasSearch("1", "shelf b");

            Assert.Equal(2, areas.Count);
            var shelfA = areas.Find(a => a.AreaId == "A1");
            Assert.Equal("2", shelfA.ItemCount);
            Assert.Equal("5", shelfA.ItemQty);
            Assert.Single(found);
            Assert.Equal("A2", found[0].AreaId);
            Assert.Equal("A1", Assert.Single(new CountingAreaRepository().CountingAreasSearch("1", "A1")).AreaId);
        }
    }
}
