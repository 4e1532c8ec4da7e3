namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus
{
    /// <summary>
    /// One line of a menu. CodeType "0" makes Code a submenu id, "1" an action code; the other
    /// fields are the arguments of the action.
    /// </summary>
    public class MenuLine
    {
        public string MenuId { get; set; }
        public string LineId { get; set; }
        public string Text { get; set; }
        public string CodeType { get; set; }
        public string Code { get; set; }
        public string Bitmap { get; set; }
        public string Status { get; set; }
        public string OriginalCodeType { get; set; }
        public string MaskType { get; set; }
        public string MaskGroupId { get; set; }
        public string MaskId { get; set; }
        public string VendorId { get; set; }
        public string CustomerId { get; set; }
        public string LocationCode { get; set; }
        public string CardView { get; set; }
        public string ItemNo { get; set; }
    }
}
