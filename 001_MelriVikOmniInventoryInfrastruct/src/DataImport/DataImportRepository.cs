using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Clears the replicated master data (items, barcodes, barcode masks, prices, variants and
    /// units of measure) together with their sync rows, so the next replication starts over.
    /// </summary>
    public class DataImportRepository
    {
        public void DeleteMasterData()
        {
            DB.Delete(new string[] { "BarcodeTable", "BarcodeMaskTable", "BarcodeMaskSegmentTable", "PriceTable",
                                     "ExtendedVariantValuesTable", "ItemTable", "ItemVariantRegistrationTable",
                                     "ItemUnitOfMeasureTable" },
                      new DataSyncCode[] { DataSyncCode.BarCode, DataSyncCode.BarcodeMask, DataSyncCode.BarcodeMaskSegment,
                                           DataSyncCode.ReplPrices, DataSyncCode.ExtendedVariantValuesRepl, DataSyncCode.ItemRepl,
                                           DataSyncCode.ItemVariantRegistrationRepl, DataSyncCode.ItemUOMRepl });
        }
    }
}
