/*
 * Serves LookupService by turning each card request into one Utils.Utils.Post call named after the
 * method, with the parameters packed by name into an anonymous object and the answer read as the
 * matching lookup type.
 */
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using MelriVik.Omni.Domain.Services.Inventory.Lookups;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Lookup
{
    /// <summary>
    /// The back-office lookup calls: the cards of items, customers and vendors. An unknown id
    /// fails with LSOmniException (NotFound).
    /// </summary>
    public class LookupRepository : ILookupRepository
    {
        public CustomerLookup CustomerLookupGet(string customerId, string cardView, string storeId, string terminalId)
        {
            return Utils.Utils.Post<CustomerLookup>("CustomerLookupGet", new { customerId, cardView, storeId, terminalId });
        }

        /// <summary>
        /// itemId, barcode and variantId are posted together exactly as given; nothing here picks
        /// one of them or drops empty values.
        /// </summary>
        public ItemLookup ItemLookupGet(string itemId, string barcode, string variantId, string cardView, string locationCode, string storeId, string terminalId)
        {
            return Utils.Utils.Post<ItemLookup>("ItemLookupGet", new { itemId, barcode, variantId, cardView, locationCode, storeId, terminalId });
        }

        public VendorLookup VendorLookupGet(string vendorId, string cardView, string storeId, string terminalId)
        {
            return Utils.Utils.Post<VendorLookup>("VendorLookupGet", new { vendorId, cardView, storeId, terminalId });
        }
    }
}
