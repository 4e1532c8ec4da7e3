/*
 * Finds an item by barcode or text and opens its lookup card, asking for a variant first when one
 * is needed. Barcodes come from the hardware scanner subscription while the fragment is resumed,
 * from the camera button, or from a query ending in a newline. All of them go through
 * HandleBarcodeScanned. Text searches try the query as a barcode before falling back to a list
 * whose tapped rows reach ItemSelected. ItemSelected keeps the item and barcode in fields, so
 * OnActivityResult can open the card once VariantActivity returns a variant id.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Infrastructure.BS;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using Presentation.Activities.LookupDetailScreen;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using ZXing.Mobile;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The item card lookup hosted by ItemLookupActivity: an item found by a scanned barcode
    /// (hardware scanner, camera or keyboard wedge) or picked from a text search, and its variant
    /// picked in VariantActivity when it has variants and the barcode names none.
    /// </summary>
    public class ItemLookupFragment : LookupSearchFragment, View.IOnClickListener
    {
        /// <summary>
        /// The only request code this fragment starts activities with; OnActivityResult ignores any
        /// other code.
        /// </summary>
        const int VariantScreenRequestCode = 0;

        private ItemModel itemModel;
        /// <summary>
        /// These fields carry the item and barcode across the round trip to the variant screen. A
        /// second selection made before that screen returns overwrites them.
        /// </summary>
        private InventoryItem selectedItem;
        private string selectedBarcode;

        public static ItemLookupFragment NewInstance()
        {
            return new ItemLookupFragment();
        }

        protected override LookupDetailFragment.LookupType Type
        {
            get { return LookupDetailFragment.LookupType.Item; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set before the base view is built, because building it already runs an initial
            // Search.
            itemModel = new ItemModel(Activity);
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // Only this lookup makes the camera button visible and routes its taps to OnClick.
            barcodeImage.Visibility = ViewStates.Visible;
            barcodeImage.SetOnClickListener(this);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Scans reach the fragment only while it is resumed. OnPause removes the same handler,
            // so scans made while another screen is on top are not handled here.
            AppData.SubscribeToScanner(BarcodeScanned);
        }

        public override void OnPause()
        {
            AppData.UnsubscribeToScanner(BarcodeScanned);
            base.OnPause();
        }

        private void BarcodeScanned(string code, BarcodeType type)
        {
            HandleBarcodeScanned(code);
        }

        public override bool OnQueryTextChange(string newText)
        {
            // A keyboard-wedge scanner types the code followed by a newline. For example, "1234\n"
            // is handled as barcode "1234" and the text search is skipped.
            if (newText.EndsWith("\n"))
            {
                HandleBarcodeScanned(newText.TrimEnd('\n'));
                return true;
            }
            return base.OnQueryTextChange(newText);
        }

        /// <summary>
        /// A query is tried as a barcode first, then searched as text.
        /// </summary>
        protected override async void Search(string query)
        {
            List<InventoryItem> items = null;
            // An empty query skips both lookups and installs an adapter with a null list, which
            // shows as empty.
            if (query != string.Empty)
            {
                // The second argument is false here and true for scans. A miss here falls through
                // to the text search instead of stopping.
                BarcodeLookupResult result = await itemModel.ItemGetByBarcode(query, false);
                if (!(result.Item is UnknownInventoryItem))
                {
                    ItemSelected(result.Item, query);
                    return;
                }
                items = await itemModel.ItemSearch(query, false);
            }
            // Rows picked from a text search carry no barcode, so their card opens with an empty
            // one.
            ItemLookupAdapter adapter = new ItemLookupAdapter(item => ItemSelected(item, string.Empty));
            adapter.SetItems(items);
            listRecyclerView.SetAdapter(adapter);
        }

        public async void HandleBarcodeScanned(string barcode)
        {
            // Clears the search box without submitting, so neither wedge text nor an earlier query
            // is left behind.
            searchView.SetQuery(string.Empty, false);
            // An unknown barcode has shown its error already.
            BarcodeLookupResult result = await itemModel.ItemGetByBarcode(barcode, true);
            if (!(result.Item is UnknownInventoryItem))
            {
                ItemSelected(result.Item, barcode);
            }
        }

        private void ItemSelected(InventoryItem item, string barcode)
        {
            selectedItem = item;
            selectedBarcode = barcode;
            // An item with variants and no Variant set goes to VariantActivity first. An item
            // whose Variant is already set, or one without variants, opens the card directly with
            // that variant id or an empty one.
            if (item.HasVariants && item.Variant == null)
            {
                Intent variantIntent = new Intent();
                variantIntent.SetClass(Activity, typeof(VariantActivity));
                variantIntent.PutExtra("ItemId", item.Id);
                StartActivityForResult(variantIntent, VariantScreenRequestCode);
            }
            else
            {
                OpenDetail(item.Id, barcode, item.Variant == null ? string.Empty : item.Variant.Id);
            }
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == VariantScreenRequestCode && resultCode == Result.Ok)
            {
                // If the variant screen is cancelled, nothing opens. Otherwise the item and
                // barcode stored by ItemSelected are used with the returned variant.
                OpenDetail(selectedItem.Id, selectedBarcode, data.Extras.GetString("VariantId"));
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public async void OnClick(View v)
        {
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();
            // The scanner is initialised with the application before it is constructed. A null or
            // empty result, such as a cancelled scan, is ignored.
            MobileBarcodeScanner.Initialize(Activity.Application);
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();

            ZXing.Result result = await scanner.Scan(options);
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                HandleBarcodeScanned(result.Text);
            }
        }
    }
}
