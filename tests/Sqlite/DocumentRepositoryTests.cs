/*
 * Round-trips one receiving document with a single line through DocumentRepository: save, load,
 * count, list, a failing save and delete. The line's item is read from the item table after
 * import, then given a barcode in memory. The loaded line is expected to carry both that barcode
 * and the item's description. A save that throws must leave the previously stored document and its
 * line intact. After deletion, a lookup yields UnknownDocument instead of null.
 */
using System;
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Documents;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using Xunit;

namespace Tests.Sqlite
{
    public class DocumentRepositoryTests : SqliteTest
    {
        [Fact]
        public void Document_IsSavedLoadedWithItsLinesListedAndDeleted_AndAFailedSaveKeepsTheStoredOne()
        {
            new ItemImportRepository().Save(new List<ReplItem> { new ReplItem { Id = "I1", Description = "Coffee" } });
            var item = new ItemRepository().ItemGetById("I1");
            // The barcode is set only on this object and never imported. The "7000" asserted after
            // loading therefore has to come from what DocumentSave stored with the line.
            item.Barcode = new Barcode("7000");
            var store = new Store("S1");
            var document = new Document("D1")
            {
                DocumentNumber = "PO-1",
                Terminal = new Terminal("T1"),
                InventoryLocation = new InventoryLocation(store, store, InventoryLocationType.Store),
                TotalQty = 7.5m,
                ExpectedDate = new DateTime(2026, 3, 4),
                InputType = DocumentInputType.Receiving,
                QuantityMethod = DocumentQuantityMethod.EveryScan
            };
            document.DocumentLines.Add(new DocumentLine("L1") { Item = item, Qty = 7.5m, Voided = true, Vendor = new Vendor("V1"), UnitOfMeasure = new UnitOfMeasure("BOX", 12m), ScanItemOnRecount = true, InputMethod = DocumentLineInputMethod.Barcode });
            var repository = new DocumentRepository();

            repository.DocumentSave(document);
            // Saving the same document a second time is expected to update it, not add a copy, so
            // DocumentGetNumberOf stays at 1.
            repository.DocumentSave(document);
            var loaded = repository.DocumentGetById("D1");

            Assert.Equal(1, repository.DocumentGetNumberOf());
            Assert.Single(repository.SavedDocumentsGetAll());
            Assert.Equal("PO-1", loaded.DocumentNumber);
            Assert.Equal(new DateTime(2026, 3, 4), loaded.ExpectedDate);
            // InputType Receiving is expected to surface as IsReceivePO on the loaded document.
            Assert.True(loaded.IsReceivePO);
            Assert.Equal(DocumentQuantityMethod.EveryScan, loaded.QuantityMethod);
            // NumberOfLines counts lines, 1 here, not the 7.5 total quantity.
            Assert.Equal(1m, loaded.NumberOfLines);
            var line = Assert.Single(loaded.DocumentLines);
            Assert.Equal("Coffee", line.Item.Description);
            Assert.Equal("7000", line.Item.Barcode.Id);
            Assert.Equal(7.5m, line.Qty);
            Assert.True(line.Voided);
            Assert.True(line.ScanItemOnRecount);
            Assert.Equal(DocumentLineInputMethod.Barcode, line.InputMethod);
            Assert.Equal(12m, line.UnitOfMeasure.QtyPerUom);

            // With the vendor removed the save is expected to fail with failedToSaveDocument. The
            // following assert checks that the line stored by the earlier save survived the
            // failure.
            document.DocumentLines[0].Vendor = null;
            var error = Assert.Throws<InventoryException>(() => repository.DocumentSave(document));
            Assert.Equal(InventoryErrorCode.failedToSaveDocument, error.ErrorCode);
            Assert.Single(repository.DocumentGetById("D1").DocumentLines);

            repository.DocumentDelete("D1");
            Assert.Equal(0, repository.DocumentGetNumberOf());
            Assert.IsType<UnknownDocument>(repository.DocumentGetById("D1"));
        }
    }
}
