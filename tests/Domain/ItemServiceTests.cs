/*
 * Seeds a SQLite database through the import repositories with two items, their barcodes, one
 * store price and two barcode masks. It then checks how ItemService turns a scanned code into an
 * item and a quantity, and how its search moves from barcode to text. Both tests read the same
 * seed. The masks and prices repositories are passed into each service call rather than held by
 * the service.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using MelriVik.Omni.Domain.Services.Inventory.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Price;
using Tests.Sqlite;
using Xunit;

namespace Tests.Domain
{
    public class ItemServiceTests : SqliteTest
    {
        private readonly ItemService service = new ItemService(new ItemRepository());
        private readonly BarcodeMaskRepository masks = new BarcodeMaskRepository();
        private readonly PriceRepository prices = new PriceRepository();

        /// <summary>
        /// Each mask's stored barcode is its prefix plus the five item digits, so 2212345 and
        /// 2312345 both point at I1. I2's 13-digit code starts with 70, which matches neither
        /// prefix, so it is looked up as it stands.
        /// </summary>
        public ItemServiceTests()
        {
            new ItemImportRepository().Save(new List<ReplItem>
            {
                new ReplItem { Id = "I1", Description = "Cheese", BaseUnitOfMeasure = "KG" },
                new ReplItem { Id = "I2", Description = "Milk", BaseUnitOfMeasure = "PCS" }
            });
            new UnitOfMeasuresImportRepository().Save(new List<UnitOfMeasureDTO>
            {
                new UnitOfMeasureDTO { ItemId = "I1", UnitOfMeasureCode = "KG", QtyPerUnitOfMeasure = "1" }
            });
            new BarcodeImportRepository().Save(new List<ReplBarcode>
            {
                new ReplBarcode { Id = "2212345", ItemId = "I1", VariantId = "" },
                new ReplBarcode { Id = "2312345", ItemId = "I1", VariantId = "" },
                new ReplBarcode { Id = "7000000000035", ItemId = "I2", VariantId = "" }
            });
            new PriceImportRepository().Save(new List<ReplPrice>
            {
                new ReplPrice { StoreId = "S1", ItemId = "I1", VariantId = "", UnitOfMeasure = "KG", UnitPrice = 8m }
            });
            new BarcodeMaskImportRepository().Save(new List<ReplBarcodeMask>
            {
                new ReplBarcodeMask { Id = 1, Mask = "22IIIIIWWWWWC", Prefix = "22" },
                new ReplBarcodeMask { Id = 2, Mask = "23IIIIIPPPPPC", Prefix = "23" }
            });
            var segments = new List<ReplBarcodeMaskSegment>();
            string[] chars = { "2", "I", "W", "C", "2", "I", "P", "C" };
            int[] lengths = { 2, 5, 5, 1, 2, 5, 5, 1 };
            int[] decimals = { 0, 0, 3, 0, 0, 0, 2, 0 };
            for (int i = 0; i < chars.Length; i++)
            {
                // i / 4 + 1 puts the first four entries in mask 1 and the last four in mask 2, and
                // i % 4 + 1 numbers them 1 to 4 within each mask. The lengths 2, 5, 5 and 1 add up
                // to the 13 characters of each mask string, and the decimals give the weight three
                // places and the price two.
                segments.Add(new ReplBarcodeMaskSegment { Id = i + 1, MaskId = i / 4 + 1, Number = i % 4 + 1, Length = lengths[i], Decimals = decimals[i], Char = chars[i] });
            }
            new BarcodeMaskSegmentImportRepository().Save(segments);
        }

        [Fact]
        public void MaskedBarcodes_AreFoundByTheirItemPart_AndCarryWeightOrPriceAsQuantity()
        {
            // The masked code parses to its prefix and item digits, 2212345, which is the stored
            // barcode; an unmasked code comes back unchanged.
            Assert.Equal("2212345", service.ParseBarcodeAsync(masks, "2212345012505").Result);
            Assert.Equal("7000000000035", service.ParseBarcodeAsync(masks, "7000000000035").Result);

            // Under mask 1 the code splits into 22, 12345, 01250 and 5; the weight segment 01250
            // with three decimals is 1.250, the expected Qty.
            var weighed = service.ItemGetByBarcodeAsync(masks, prices, "S1", "2212345012505").Result;
            Assert.Equal("I1", weighed.Item.Id);
            Assert.Equal(1.25m, weighed.Qty);

            // 20.00 at 8.00 a kilo is 2.5 kilos.
            var priced = service.ItemGetByBarcodeAsync(masks, prices, "S1", "2312345020001").Result;
            Assert.Equal(2.5m, priced.Qty);

            // A code that matches no mask yields its item with a zero quantity, since no segment
            // carries one.
            var plain = service.ItemGetByBarcodeAsync(masks, prices, "S1", "7000000000035").Result;
            Assert.Equal("I2", plain.Item.Id);
            Assert.Equal(0m, plain.Qty);

            // The item digits 99999 form 2299999, which no barcode row holds, so the result is an
            // UnknownInventoryItem rather than null.
            Assert.IsType<UnknownInventoryItem>(service.ItemGetByBarcodeAsync(masks, prices, "S1", "2299999012505").Result.Item);
        }

        [Fact]
        public void ItemSearch_TriesTheBarcodeFirst_ThenIdAndDescription()
        {
            // The search text is tried as a barcode first, so 7000000000035 finds I2 although
            // neither its id nor its description contains those digits.
            var byBarcode = service.ItemSearchAsync(masks, prices, "S1", "7000000000035", true).Result;
            Assert.Equal("I2", Assert.Single(byBarcode).Id);

            // chee is neither a barcode nor an id, so the match comes from the description Cheese,
            // which starts with a capital letter that the search text lacks.
            var byText = service.ItemSearchAsync(masks, prices, "S1", "chee", true).Result;
            Assert.Equal("I1", Assert.Single(byText).Id);

            // With the last argument false, the id I2 still finds exactly one item; Assert.Single
            // also fails if the search returned the item twice.
            var byId = service.ItemSearchAsync(masks, prices, "S1", "I2", false).Result;
            Assert.Equal("I2", Assert.Single(byId).Id);
        }
    }
}
