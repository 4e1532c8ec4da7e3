/*
 * Customer, item and vendor lookups for the screens, each using a LookupService built over a
 * LookupRepository and wrapped in a progress dialog with its own wait message. Every call adds the
 * current store and terminal ids from AppData.Terminal to the caller's values, and the card view
 * string is passed along unchanged. On error the exception goes to HandleUIExceptionAsync and null
 * is returned, so callers must check the result. The dialog is dismissed after the catch, on both
 * paths.
 */
using System.Threading.Tasks;

using Android.Content;

using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using MelriVik.Omni.Domain.Services.Inventory.Lookups;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Lookup;
using Presentation.Dialogs;
using Presentation.Utils;

namespace Presentation.Models
{
    public class LookupModel : BaseModel
    {
        private readonly LookupService lookupService;

        public LookupModel(Context context)
            : base(context)
        {
            var lookupRepository = new LookupRepository();
            lookupService = new LookupService(lookupRepository);
        }

        /// <summary>
        /// Search for customer by custom parameters
        /// </summary>
        /// <param name="customerId">customer id</param>
        /// <returns></returns>
        public async Task<CustomerLookup> CustomerLookupGet(string customerId, string cardView)
        {
            CustomerLookup customerLookup = null;

            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitLookingUpCustomer));
            progressDialog.Show();

            try
            {
                // Store and terminal ids are read from AppData.Terminal on every call, so the
                // terminal and its store must be set before any lookup runs.
                customerLookup = await lookupService.CustomerLookupGetAsync(customerId, cardView, AppData.Terminal.Store.Id, AppData.Terminal.Id);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();

            return customerLookup;
        }

        /// <summary>
        /// Search for item by custom parameters
        /// </summary>
        /// <param name="itemId">item id</param>
        /// <param name="barcode">barcode</param>
        /// <param name="variantId">variant id</param>
        /// <returns></returns>
        public async Task<ItemLookup> ItemLookupGet(string itemId, string barcode, string variantId, string cardView, string locationCode)
        {
            ItemLookup itemLookup = null;

            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitLookingUpItem));
            progressDialog.Show();

            try
            {
                // The item id, barcode, variant id and location code are all passed through
                // unchanged; which of them the lookup relies on is decided by the service.
                itemLookup = await lookupService.ItemLookupGetAsync(itemId, barcode, variantId, cardView, locationCode, AppData.Terminal.Store.Id, AppData.Terminal.Id);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();

            return itemLookup;
        }

        /// <summary>
        /// Search for vendor by global vendor id
        /// </summary>
        /// <param name="vendorId">vendor id</param>
        public async Task<VendorLookup> VendorLookupGet(string vendorId, string cardView)
        {
            VendorLookup vendorLookup = null;

            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitLookingUpVendor));
            progressDialog.Show();

            try
            {
                // The vendor lookup follows the customer call's shape: id, card view, then the
                // store and terminal ids.
                vendorLookup = await lookupService.VendorLookupGetAsync(vendorId, cardView, AppData.Terminal.Store.Id, AppData.Terminal.Id);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();

            return vendorLookup;
        }
    }
}
