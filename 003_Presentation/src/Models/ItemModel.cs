/*
 * Item, variant, barcode and vendor lookups for the screens, all routed through one ItemService
 * built over an item repository. Barcode-mask and price repositories are passed to the service on
 * each search or barcode call. Every method catches exceptions, reports them through
 * HandleUIExceptionAsync and returns a fallback: null for lists, an unknown item or a bare variant
 * for single reads, and an empty string for a parsed barcode. Calls that depend on the store read
 * its id from AppData.Terminal.
 */
using System.Collections.Generic;

using Android.Views;

using MelriVik.Omni.Domain.Services.Inventory.Items;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using Presentation.Dialogs;
using Android.Content;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Price;
using MelriVik.Omni.Domain.Services.Inventory.Prices;
using MelriVik.Omni.Domain.DataModel.Base.Base;
using Android.Widget;

using Presentation.Utils;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory;

namespace Presentation.Models
{
    public class ItemModel : BaseModel
    {
        /// <summary>
        /// The item repository is reachable only through this service; the mask and price
        /// repositories are kept as fields because the service takes them as arguments.
        /// </summary>
        private readonly ItemService itemService;
        private readonly IBarcodeMaskRepository barcodeMaskRepository;
        private readonly IPriceRepository priceRepository;

        public ItemModel(Context context) : base(context)
        {
            IItemRepository itemRepository = new ItemRepository();
            itemService = new ItemService(itemRepository);

            barcodeMaskRepository = new BarcodeMaskRepository();
            priceRepository = new PriceRepository();
        }

        /// <summary>
        /// Search for item by item id
        /// </summary>
        public async System.Threading.Tasks.Task<List<InventoryItem>> ItemSearch(string searchString, bool searchByBarcode, bool showProgressDialog = true)
        {
            List<InventoryItem> items = null;

            // The dialog is always created but is shown and dismissed only when showProgressDialog
            // is true, so callers can run a search without any visible dialog.
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitLookingUpItem));
            if(showProgressDialog)
            {
                progressDialog.Show();
            }
            try
            {
                // searchByBarcode is passed straight through, so one service call serves both
                // item-number and barcode searches.
                items = await itemService.ItemSearchAsync(barcodeMaskRepository, priceRepository, AppData.Terminal.Store.Id, searchString, searchByBarcode);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            if (showProgressDialog)
            {
                progressDialog.Dismiss();
            }
            return items;
        }

        /// <summary>
        /// Search for item by item id
        /// </summary>
        /// <param name="itemId">item number</param>
        public async System.Threading.Tasks.Task<InventoryItem> ItemGetByItemId(string itemId)
        {
            // Placeholder returned when the read throws, so the caller still gets a non-null item
            // carrying the requested id.
            InventoryItem item = new UnknownInventoryItem(itemId);
            try
            {
                item = await itemService.ItemGetByIdAsync(itemId);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return item;
        }

        /// <summary>
        /// Search for variant
        /// </summary>
        /// <param name="itemId">item id</param>
        /// <param name="variantId">variant id</param>
        public async System.Threading.Tasks.Task<VariantRegistration> VariantGetById(string itemId, string variantId)
        {
            // On failure the caller gets a VariantRegistration built from the variant id alone.
            VariantRegistration variant = new VariantRegistration(variantId);
            try
            {
                // The service takes the variant id first and the item id second, the reverse of
                // this method's parameters.
                variant = await itemService.VariantGetByIdAsync(variantId, itemId);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return variant;
        }

        /// <summary>
        /// Parse barcode
        /// </summary>
        /// <param name="barcode">barcode id</param>
        /// <returns>parsed barcode</returns>
        public async System.Threading.Tasks.Task<string> ParseBarcode(string barcode)
        {
            // An empty string is the result whenever parsing throws.
            string parsedBarcode = string.Empty;
            try
            {
                parsedBarcode = await itemService.ParseBarcodeAsync(barcodeMaskRepository, barcode);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return parsedBarcode;
        }

        public async System.Threading.Tasks.Task<BarcodeLookupResult> ItemGetByBarcode(string barcode, bool showError)
        {
            // This default is returned only when the service call itself throws; it wraps an
            // unknown item keyed by the scanned barcode.
            var result = new BarcodeLookupResult { Item = new UnknownInventoryItem(barcode) };

            try
            {
                result = await itemService.ItemGetByBarcodeAsync(barcodeMaskRepository, priceRepository, AppData.Terminal.Store.Id, barcode);
                // A lookup that succeeds but finds no item is turned into an InventoryException so
                // it takes the same catch path as real errors. The result is already assigned by
                // then, so the service's own result is the one returned.
                if (result.Item is UnknownInventoryItem)
                {
                    throw new InventoryException(InventoryErrorCode.NoItemFoundByBarcode);
                }
            }
            catch (System.Exception ex)
            {
                // With showError false both kinds of failure are silent, and the caller must check
                // whether Item is an UnknownInventoryItem.
                if (showError)
                {
                    await HandleUIExceptionAsync(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Search for vendor by id
        /// </summary>
        /// <param name="searchString">search string</param>
        public async System.Threading.Tasks.Task<List<Vendor>> VendorSearch(string searchString)
        {
            // Stays null if the search throws, which is how callers tell a failure from an empty
            // result.
            List<Vendor> vendors = null;
            try
            {
                vendors = await itemService.VendorSearchAsync(searchString);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return vendors;
        }

        /// <summary>
        /// Get list of item variants
        /// </summary>
        /// <param name="itemId">item id</param>
        public async System.Threading.Tasks.Task<List<VariantRegistration>> VariantsGetByItemId(string itemId)
        {
            // Null marks a failed read, as in the vendor search.
            List<VariantRegistration> variants = null;
            try
            {
                variants = await itemService.VariantGetListByItemIdAsync(itemId);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return variants;
        }
    }
}
