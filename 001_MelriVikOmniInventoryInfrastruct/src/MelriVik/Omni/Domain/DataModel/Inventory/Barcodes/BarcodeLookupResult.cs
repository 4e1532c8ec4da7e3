using MelriVik.Omni.Domain.DataModel.Inventory.Items;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Barcodes
{
    /// <summary>
    /// The item a barcode was found for, and the quantity the barcode holds (0 when it holds
    /// none).
    /// </summary>
    public class BarcodeLookupResult
    {
        public InventoryItem Item { get; set; }
        public decimal Qty { get; set; }
    }
}
