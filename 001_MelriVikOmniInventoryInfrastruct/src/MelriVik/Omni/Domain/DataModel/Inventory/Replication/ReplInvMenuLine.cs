/*
 * Carries one menu line as replication delivers it; beside MenuLine, its LineId is an int, the
 * card view field is named CardViewId, and it adds LineType.
 */
namespace MelriVik.Omni.Domain.DataModel.Inventory.Replication
{
    /// <summary>
    /// A menu line as the service replicates it; MaskType holds the mask type's number.
    /// </summary>
    public class ReplInvMenuLine
    {
        public string MenuId { get; set; }
        /// <summary>
        /// A number here, while MenuLine keeps its LineId as a string.
        /// </summary>
        public int LineId { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// LineType has no field of the same name in MenuLine.
        /// </summary>
        public string LineType { get; set; }
        public string CodeType { get; set; }
        public string Code { get; set; }
        public string Bitmap { get; set; }
        public string Status { get; set; }
        public string MaskType { get; set; }
        public string MaskGroupId { get; set; }
        public string MaskId { get; set; }
        public string VendorId { get; set; }
        public string CustomerId { get; set; }
        public string LocationCode { get; set; }
        public string CardViewId { get; set; }
        public string ItemNo { get; set; }
    }
}
