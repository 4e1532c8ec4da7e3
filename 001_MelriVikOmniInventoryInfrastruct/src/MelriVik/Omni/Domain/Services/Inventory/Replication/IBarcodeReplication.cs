namespace MelriVik.Omni.Domain.Services.Inventory.Replication
{
    /// <summary>
    /// Replicates one kind of data from the service for a store.
    /// </summary>
    public interface IBarcodeReplication
    {
        void Replicate(string storeId, string terminalId, int batchSize);
    }
}
