namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A customer as the service replicates it.
    /// </summary>
    public class ReplCustomer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string PhoneNumber { get; set; }
    }
}
