namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// How a scan sets the quantity: entered by the user, or QuickScanQty for every scan.
    /// </summary>
    public enum MaskQuantityMethod
    {
        EnterQuantity = 0,
        ScanOneAtATime = 1
    }
}
