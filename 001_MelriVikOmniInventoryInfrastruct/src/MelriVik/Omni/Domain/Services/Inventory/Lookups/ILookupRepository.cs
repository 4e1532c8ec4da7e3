using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;

namespace MelriVik.Omni.Domain.Services.Inventory.Lookups
{
    /// <summary>
    /// The cards of items, customers and vendors, as the back-office service builds them for a
    /// card view.
    /// </summary>
    public interface ILookupRepository
    {
        CustomerLookup CustomerLookupGet(string customerId, string cardView, string storeId, string terminalId);
        ItemLookup ItemLookupGet(string itemId, string barcode, string variantId, string cardView, string locationCode, string storeId, string terminalId);
        VendorLookup VendorLookupGet(string vendorId, string cardView, string storeId, string terminalId);
    }
}
