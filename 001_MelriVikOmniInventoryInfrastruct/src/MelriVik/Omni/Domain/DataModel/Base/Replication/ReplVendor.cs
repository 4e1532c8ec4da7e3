namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A vendor as the service replicates it.
    /// </summary>
    public class ReplVendor
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
