namespace MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase
{
    /// <summary>
    /// Stands for a vendor that was not found.
    /// </summary>
    public class UnknownVendor : Vendor
    {
        public UnknownVendor(string id)
            : base(id)
        {
        }
    }
}
