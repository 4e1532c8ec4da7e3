namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A store as the service replicates it.
    /// </summary>
    public class ReplStore
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
