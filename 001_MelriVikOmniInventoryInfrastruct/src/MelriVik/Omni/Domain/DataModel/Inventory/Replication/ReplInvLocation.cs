namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// A stock location of a store as the service replicates it.
    /// </summary>
    public class ReplInvLocation
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string StoreId { get; set; }
    }
}
