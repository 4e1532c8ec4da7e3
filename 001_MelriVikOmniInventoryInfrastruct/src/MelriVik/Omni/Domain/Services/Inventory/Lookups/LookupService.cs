/*
 * Runs each card fetch of ILookupRepository on a thread-pool thread through Task.Run, so the
 * blocking call does not hold the caller; if the repository throws, the returned task faults with
 * that exception instead of the call throwing.
 */
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;

namespace MelriVik.Omni.Domain.Services.Inventory.Lookups
{
    /// <summary>
    /// Fetches the cards of items, customers and vendors from the service, off the UI thread.
    /// </summary>
    public class LookupService
    {
        private readonly ILookupRepository lookupRepository;

        public LookupService(ILookupRepository lookupRepository)
        {
            this.lookupRepository = lookupRepository;
        }

        public Task<CustomerLookup> CustomerLookupGetAsync(string customerId, string cardView, string storeId, string terminalId)
        {
            return Task.Run(() => lookupRepository.CustomerLookupGet(customerId, cardView, storeId, terminalId));
        }

        /// <summary>
        /// All seven arguments go to ItemLookupGet unchanged and in the same order; nothing here
        /// checks them or chooses between itemId, barcode and variantId.
        /// </summary>
        public Task<ItemLookup> ItemLookupGetAsync(string itemId, string barcode, string variantId, string cardView, string locationCode, string storeId, string terminalId)
        {
            return Task.Run(() => lookupRepository.ItemLookupGet(itemId, barcode, variantId, cardView, locationCode, storeId, terminalId));
        }

        public Task<VendorLookup> VendorLookupGetAsync(string vendorId, string cardView, string storeId, string terminalId)
        {
            return Task.Run(() => lookupRepository.VendorLookupGet(vendorId, cardView, storeId, terminalId));
        }
    }
}
