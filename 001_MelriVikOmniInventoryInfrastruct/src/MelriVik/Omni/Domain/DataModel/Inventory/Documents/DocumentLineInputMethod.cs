namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// How a document line was entered: picked as an item or scanned as a barcode.
    /// </summary>
    public enum DocumentLineInputMethod
    {
        Item = 0,
        Barcode = 1
    }
}
