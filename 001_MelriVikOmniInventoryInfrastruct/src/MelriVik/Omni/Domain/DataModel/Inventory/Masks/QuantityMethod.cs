namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// How a mask sets quantities, with the quantity a quick scan adds.
    /// </summary>
    public class QuantityMethod
    {
        public QuantityMethod(MaskQuantityMethod maskQuantityMethod, decimal quickScanQty)
        {
            MaskQuantityMethod = maskQuantityMethod;
            QuickScanQty = quickScanQty;
        }

        public MaskQuantityMethod MaskQuantityMethod { get; private set; }
        public decimal QuickScanQty { get; private set; }
    }
}
