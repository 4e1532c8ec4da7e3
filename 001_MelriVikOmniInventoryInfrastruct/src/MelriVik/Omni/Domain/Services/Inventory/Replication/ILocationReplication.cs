namespace MelriVik.Omni.Domain.Services.Inventory.Replication
{
    /// <summary>
    /// Replicates one kind of data from the service for a store and terminal.
    /// </summary>
    public interface ILocationReplication
    {
        void Replicate(string storeId, string terminalId, int batchSize, string mobileDeviceId);
    }
}
