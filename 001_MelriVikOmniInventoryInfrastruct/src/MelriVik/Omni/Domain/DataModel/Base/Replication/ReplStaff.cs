namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A staff member as the service replicates it.
    /// </summary>
    public class ReplStaff
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public bool InventoryActive { get; set; }
        public string InventoryMainMenuId { get; set; }
        public string StoreId { get; set; }
    }
}
