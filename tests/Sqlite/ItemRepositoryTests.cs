/*
 * Seeds a small catalogue in the constructor, which xUnit runs before every test on the fresh
 * database from SqliteTest. It holds three items, unit-of-measure rows for O'1, two barcodes, two
 * variants of I3 and two vendors. Several ids, descriptions and framework codes contain an
 * apostrophe, so the lookups also check that quoted text comes back intact. The tests read through
 * ItemRepository, BarcodeMaskRepository and PriceRepository, covering lookup by id, barcode and
 * prefix, variant deletion, criteria searches, barcode masks and price fallback.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Price;
using Xunit;

namespace Tests.Sqlite
{
    public class ItemRepositoryTests : SqliteTest
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this repository reads whatever the
        /// constructor imported for that test.
        /// </summary>
        private readonly ItemRepository repository = new ItemRepository();

        public ItemRepositoryTests()
        {
            new ItemImportRepository().Save(new List<ReplItem>
            {
                new ReplItem { Id = "O'1", Description = "Joe's coffee beans", BaseUnitOfMeasure = "PCS", PurchUnitOfMeasure = "BOX", SalseUnitOfMeasure = "PCS", VendorId = "V1" },
                new ReplItem { Id = "I2", Description = "Coffee mug", BaseUnitOfMeasure = "PCS", VendorId = "V2" },
                new ReplItem { Id = "I3", Description = "Shirt", BaseUnitOfMeasure = "PCS", VendorId = "V1" }
            });
            new UnitOfMeasuresImportRepository().Save(new List<UnitOfMeasureDTO>
            {
                new UnitOfMeasureDTO { ItemId = "O'1", UnitOfMeasureCode = "PCS", QtyPerUnitOfMeasure = 1m.ToString() },
                new UnitOfMeasureDTO { ItemId = "O'1", UnitOfMeasureCode = "BOX", QtyPerUnitOfMeasure = 12.5m.ToString() }
            });
            new BarcodeImportRepository().Save(new List<ReplBarcode>
            {
                new ReplBarcode { Id = "0123456789012", ItemId = "O'1", VariantId = "", Description = "Joe's box" },
                new ReplBarcode { Id = "7000000000035", ItemId = "I3", VariantId = "002" }
            });
            new ItemVariantRegistrationsImportRepository().Save(new List<ReplItemVariantRegistration>
            {
                new ReplItemVariantRegistration { ItemId = "I3", VariantId = "001", FrameworkCode = "SHIRT", VariantDimension1 = "RED" },
                new ReplItemVariantRegistration { ItemId = "I3", VariantId = "002", FrameworkCode = "KID'S", VariantDimension1 = "BLUE" }
            });
            new VendorImportRepository().Save(new List<ReplVendor>
            {
                new ReplVendor { Id = "V1", Name = "Nordic Foods" },
                new ReplVendor { Id = "V2", Name = "Cup Makers" }
            });
        }

        [Fact]
        public void ItemGetById_LoadsUnitsOfMeasure_UnknownIdGivesUnknownItem()
        {
            var item = repository.ItemGetById("O'1");

            Assert.Equal("Joe's coffee beans", item.Description);
            // Both the PCS and the BOX rows load into ItemUOMs.
            Assert.Equal(2, item.ItemUOMs.Count);
            Assert.Equal(12.5m, item.PurchaseUOM.QtyPerUom);
            Assert.IsType<UnknownInventoryItem>(repository.ItemGetById("nope"));
            // An item imported with no description still loads by its id.
            new ItemImportRepository().Save(new List<ReplItem> { new ReplItem { Id = "I4", BaseUnitOfMeasure = "PCS" } });
            Assert.Equal("I4", repository.ItemGetById("I4").Id);
        }

        [Fact]
        public void ItemGetByBarcode_RetriesTwelveDigitsWithLeadingZero_AndLoadsTheBarcodesVariant()
        {
            // "123456789012" has twelve digits and is expected to match the stored
            // "0123456789012". The returned Barcode shows the stored thirteen-digit form and its
            // description.
            var padded = repository.ItemGetByBarcode("123456789012");
            var variant = repository.ItemGetByBarcode("7000000000035");

            Assert.Equal("O'1", padded.Id);
            Assert.Equal("0123456789012", padded.Barcode.Id);
            Assert.Equal("Joe's box", padded.Barcode.Description);
            Assert.Equal("I3", variant.Id);
            Assert.Equal("BLUE", variant.Variant.Dimension1);
            Assert.Equal("KID'S", variant.Variant.FrameworkCode);
            // A barcode that matches nothing gives UnknownInventoryItem, not null.
            Assert.IsType<UnknownInventoryItem>(repository.ItemGetByBarcode("999"));
        }

        [Fact]
        public void ItemGetByBarcodeStartWith_MatchesThePrefix()
        {
            // With "70000" as both arguments, the prefix of 7000000000035 is expected to find I3.
            Assert.Equal("I3", repository.ItemGetByBarcodeStartWith("70000", "70000").Id);
            Assert.IsType<UnknownInventoryItem>(repository.ItemGetByBarcodeStartWith("71", "71"));
            // No stored barcode starts with "71", so neither form of the second argument shown
            // here finds an item.
            Assert.IsType<UnknownInventoryItem>(repository.ItemGetByBarcodeStartWith("71", "710000000000"));
        }

        [Fact]
        public void VariantDeletes_RemoveOnlyTheVariantWithAllItsDimensions()
        {
            var variants = new ItemVariantRegistrationsImportRepository();
            // Variants 003 and 004 share their first three dimensions and differ only in the
            // fourth. Deleting 003 must leave 004 untouched.
            variants.Save(new List<ReplItemVariantRegistration>
            {
                new ReplItemVariantRegistration { ItemId = "I3", VariantId = "003", VariantDimension1 = "RED", VariantDimension2 = "M", VariantDimension3 = "COTTON" },
                new ReplItemVariantRegistration { ItemId = "I3", VariantId = "004", VariantDimension1 = "RED", VariantDimension2 = "M", VariantDimension3 = "COTTON", VariantDimension4 = "LONG" }
            });

            // Deletions arrive as rows with IsDeleted set, through the same Save call used for
            // inserts.
            variants.Save(new List<ReplItemVariantRegistration>
            {
                new ReplItemVariantRegistration { ItemId = "I3", VariantId = "001", VariantDimension1 = "RED", IsDeleted = true },
                new ReplItemVariantRegistration { ItemId = "I3", VariantId = "003", VariantDimension1 = "RED", VariantDimension2 = "M", VariantDimension3 = "COTTON", IsDeleted = true }
            });

            // I3 had variants 001, 002, 003 and 004; deleting 001 and 003 leaves 2.
            Assert.Equal(2, repository.VariantCountGetByItemId("I3"));
            // A deleted variant comes back as an object with an empty Id rather than null.
            Assert.Equal(string.Empty, repository.VariantGetById("001", "I3").Id);
            Assert.Equal("004", repository.VariantGetById("004", "I3").Id);
        }

        [Fact]
        public void ItemsGetByCriteria_JoinsEveryCriterion()
        {
            var query = new Query();
            // Both criteria must hold. "coffee" matches O'1 and I2 by text, ignoring case, but
            // only I2 has vendor V2.
            query.Criteria.Add(new Criterion("SearchText", CriteriaOperator.Contains, "coffee"));
            query.Criteria.Add(new Criterion("VendorId", CriteriaOperator.Equal, "V2"));

            var items = repository.ItemsGetByCriteria(query, false);

            Assert.Single(items);
            Assert.Equal("I2", items[0].Id);
        }

        [Fact]
        public void VendorsGetByCriteria_FindsByPartOfTheName()
        {
            var query = new Query();
            query.Criteria.Add(new Criterion("Name", CriteriaOperator.Contains, "nordic"));

            var vendors = repository.VendorsGetByCriteria(query);

            Assert.Single(vendors);
            Assert.Equal("V1", vendors[0].Id);
        }

        [Fact]
        public void BarcodeMasks_ComeWithTheirPatternAndSegments()
        {
            new BarcodeMaskImportRepository().Save(new List<ReplBarcodeMask>
            {
                new ReplBarcodeMask { Id = 1, Mask = "22IIIIIWWWWWC", MaskType = 1, Prefix = "22" }
            });
            // The segments link to the mask through MaskId 1 and come back on its Segments list,
            // in order, each with its own Length and Decimals.
            new BarcodeMaskSegmentImportRepository().Save(new List<ReplBarcodeMaskSegment>
            {
                new ReplBarcodeMaskSegment { Id = 1, MaskId = 1, Number = 1, Length = 2, Char = "2" },
                new ReplBarcodeMaskSegment { Id = 2, MaskId = 1, Number = 2, Length = 5, Decimals = 3, Char = "W" }
            });

            var masks = new BarcodeMaskRepository().GetAll();

            Assert.Equal("22IIIIIWWWWWC", masks[0].Mask);
            Assert.Equal(2, masks[0].Segments.Count);
            Assert.Equal(5, masks[0].Segments[1].Length);
            Assert.Equal(3, masks[0].Segments[1].Decimals);
        }

        [Fact]
        public void GetItemPrice_PrefersTheExactVariantAndFallsBackToAnyVariant()
        {
            // Two prices for I3 in store S1: one with an empty VariantId and one for variant 002.
            new PriceImportRepository().Save(new List<ReplPrice>
            {
                new ReplPrice { StoreId = "S1", ItemId = "I3", VariantId = "", UnitOfMeasure = "PCS", UnitPrice = 10m },
                new ReplPrice { StoreId = "S1", ItemId = "I3", VariantId = "002", UnitOfMeasure = "PCS", UnitPrice = 12.5m }
            });
            var prices = new PriceRepository();

            Assert.Equal(12.5m, prices.GetItemPrice("S1", "I3", "002", "PCS"));
            // Variant 002 gets its own price of 12.5, while a null variant gets 10 from the row
            // with the empty VariantId. Store S2 has no price at all and gives 0 rather than
            // throwing.
            Assert.Equal(10m, prices.GetItemPrice("S1", "I3", null, "PCS"));
            Assert.Equal(0m, prices.GetItemPrice("S2", "I3", null, "PCS"));
        }
    }
}
