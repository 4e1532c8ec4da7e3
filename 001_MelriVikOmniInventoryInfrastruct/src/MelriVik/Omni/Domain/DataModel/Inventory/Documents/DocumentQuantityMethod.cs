namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// How a scan sets a line's quantity: entered by the user, or QuickScanQty for every scan.
    /// </summary>
    public enum DocumentQuantityMethod
    {
        EnterQuantity = 0,
        EveryScan = 1
    }
}
