namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// A counting area of a mask as the service replicates it.
    /// </summary>
    public class ReplInvCountingArea
    {
        public string MaskId { get; set; }
        public string AreaId { get; set; }
        public string AreaName { get; set; }
        public string CountedBy { get; set; }
    }
}
