namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Shows the card of a vendor.
    /// </summary>
    public class VendorLookup : LookupActionItem
    {
        public VendorLookup(string code, string cardView, string vendorId)
            : base(code, cardView, vendorId)
        {
        }
    }
}
