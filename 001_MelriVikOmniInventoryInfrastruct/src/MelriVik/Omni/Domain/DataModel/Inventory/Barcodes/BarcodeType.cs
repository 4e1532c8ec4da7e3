namespace MelriVik.Omni.Domain.DataModel.Inventory.Barcodes
{
    /// <summary>
    /// The kind of code the hardware scanner read.
    /// </summary>
    public enum BarcodeType
    {
        Barcode = 0,
        Item = 1,
        EAN128 = 2
    }
}
