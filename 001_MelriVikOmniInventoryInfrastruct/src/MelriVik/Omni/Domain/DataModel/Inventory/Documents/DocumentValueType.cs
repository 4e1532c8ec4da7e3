namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// What the value a document search is filtered by stands for: a vendor, a customer or a location.
    /// </summary>
    public enum DocumentValueType
    {
        PurchaseOrder = 0,
        SalesOrder = 1,
        TransferOrder = 2
    }
}
