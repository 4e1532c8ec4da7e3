/*
 * Builds a pick list of up to two inventory items and passes them on to document selection. Items
 * arrive from a text search, the scanner callback from AppData while the fragment is resumed, a
 * newline-terminated query, or a camera scan. Barcodes are looked up, and unknown ones give a
 * vibration and two error tones. A chosen item with variants but no variant set first opens a
 * variant screen for a result, and selectedItem holds the item until the variant comes back. One
 * RecyclerView switches between the search results adapter and the pick list adapter. Submit
 * forwards the screen's arguments plus the picked items' ids to the select document screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using Presentation.Activities.Menu;
using Presentation.Adapters;
using Presentation.Extensions;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using Presentation.Activities.Base;
using Infrastructure.BS;
using Android.Media;
using System.Threading.Tasks;
using ZXing.Mobile;
using ZXing;
using Presentation.Contracts;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using Presentation.Activities.Document;
using System.Linq;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace Presentation.Activities.ItemDocument
{
    public class ItemDocumentFragment : InventoryFragment, SearchView.IOnQueryTextListener, View.IOnClickListener
    {
        /// <summary>
        /// Request code used to match the variant screen's result in OnActivityResult.
        /// </summary>
        const int VariantScreenRequestCode = 0;

        private ItemModel itemModel;

        /// <summary>
        /// Holds the item waiting for a variant choice; ShowItemDocument and ClearSearch set it
        /// back to null.
        /// </summary>
        private InventoryItem selectedItem;
        /// <summary>
        /// Holds the picked items; AddToItemDocument keeps it at two entries at most.
        /// </summary>
        private List<InventoryItem> itemDocumentItems = new List<InventoryItem>();
        /// <summary>
        /// Set while a search awaits; a query submitted meanwhile is dropped, not queued.
        /// </summary>
        private bool searchInProgress = false;

        private ItemLookupAdapter itemLookupAdapter;
        private ItemAdapter itemAdapter;
        private RecyclerView itemListRecyclerView;
        private SearchView searchView;

        /// <summary>
        /// These values come from the fragment arguments and are forwarded unchanged to the select
        /// document screen on submit.
        /// </summary>
        private DocumentInputType inputType;
        private bool isReceivePO;
        private DocumentValueType valueType;
        private string value;
        private DocumentProcessType documentProcessType;
        private string locationCode;

        public static ItemDocumentFragment NewInstance()
        {
            return new ItemDocumentFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            SetHasOptionsMenu(true);

            itemModel = new ItemModel(Activity);
            // Missing keys give 0 for the enum casts and false for the flag, and the strings
            // default to empty.
            valueType = (DocumentValueType)Arguments.GetInt("ValueType");
            value = Arguments.GetString("Value", "");
            documentProcessType = (DocumentProcessType)Arguments.GetInt("DocumentProcessType");
            locationCode = Arguments.GetString("LocationCode", "");
            inputType = (DocumentInputType)Arguments.GetInt("InputType");
            isReceivePO = Arguments.GetBoolean("IsReceivePO");
            // The caption from the arguments replaces the title unless debug settings are in use.
            if (!AppData.UseDebugSettings(Activity))
            {
                Activity.Title = Arguments.GetString("Caption", string.Empty);
            }

            View view = ViewUtils.Inflate(inflater, Resource.Layout.ItemDocumentLayout, null);
            itemListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.itemListRecyclerView);

            itemListRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            itemListRecyclerView.HasFixedSize = true;
            itemListRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));
            searchView = view.FindViewById<SearchView>(Resource.Id.searchView);
            searchView.SetIconifiedByDefault(false);
            searchView.SetOnQueryTextListener(this);

            itemLookupAdapter = new ItemLookupAdapter(ItemLookupItemClicked);
            itemAdapter = new ItemAdapter(ItemDocumentItemClicked);

            view.FindViewById<Button>(Resource.Id.buttonSubmit).SetOnClickListener(this);
            itemListRecyclerView.SetAdapter(itemAdapter);
            ImageView barcodeImage = view.FindViewById<ImageView>(Resource.Id.barcodeImage);
            // Tints the barcode icon's drawable with the RetailGreen colour through the support
            // library's DrawableCompat.
            Drawable drawable = DrawableCompat.Wrap(barcodeImage.Drawable);
            DrawableCompat.SetTint(drawable, new Color(ContextCompat.GetColor(Activity, Resource.Color.RetailGreen)));
            DrawableCompat.Unwrap(drawable);
            barcodeImage.SetOnClickListener(this);

            ShowItemDocument();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribing on resume and unsubscribing on pause means scans reach this fragment
            // only while it is in the foreground.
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

        private void ShowItemDocument()
        {
            // Switches the shared RecyclerView back to the pick list and drops any pending
            // selection.
            itemAdapter.SetItems(itemDocumentItems);
            itemListRecyclerView.SetAdapter(itemAdapter);
            selectedItem = null;
        }

        private async void ItemLookupItemClicked(InventoryItem item)
        {
            // The clicked search result is reloaded by id before selection; if that lookup finds
            // nothing, the click is ignored.
            item = await itemModel.ItemGetByItemId(item.Id);
            if (item == null)
                return;
            ItemSelected(item);
        }

        private void ItemDocumentItemClicked(InventoryItem item)
        {

        }

        private void ItemSelected(InventoryItem item)
        {
            this.selectedItem = item;
            // A variant is needed only when the item has variants and none is set yet; the item is
            // then added after OnActivityResult loads the chosen variant.
            if (item.HasVariants && item.Variant == null)
            {
                Intent variantIntent = new Intent();
                variantIntent.SetClass(Activity, typeof(Lookup.VariantActivity));
                variantIntent.PutExtra("ItemId", item.Id);
                StartActivityForResult(variantIntent, VariantScreenRequestCode);
            }
            else
            {
                AddToItemDocument(item);
            }
        }
        public override async void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            if (requestCode == VariantScreenRequestCode && resultCode == Android.App.Result.Ok)
            {
                // A canceled variant screen skips this block, so the item is not added and
                // selectedItem stays set.
                string variantId = data.Extras.GetString("VariantId");
                selectedItem.Variant = await itemModel.VariantGetById(selectedItem.Id, variantId);
                AddToItemDocument(selectedItem);
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void AddToItemDocument(InventoryItem item)
        {
            // At most two items are kept; a third pick is ignored, though the list is still
            // redrawn.
            if (itemDocumentItems.Count < 2)
            {
                itemDocumentItems.Add(item);
            }
            ShowItemDocument();
        }

        public void ClearSearch()
        {
            searchView.SetQuery(string.Empty, false);
            searchView.RequestFocus();
            selectedItem = null;
        }

        public bool OnQueryTextChange(string newText)
        {
            // Clearing the search box shows the pick list again.
            if (String.IsNullOrEmpty(newText))
            {
                ShowItemDocument();
            }

            // Text ending in a newline is treated as a complete barcode: the newline is trimmed
            // and the rest is looked up, so 12345 followed by a newline looks up 12345.
            if (newText.EndsWith("\n"))
            {
                string result = newText.TrimEnd('\n');
                HandleBarcodeScanned(result);
                return true;
            }

            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            ItemSearch(query);
            return false;
        }

        private async void ItemSearch(string query)
        {
            if (!searchInProgress)
            {
                searchInProgress = true;
                List<InventoryItem> list = await itemModel.ItemSearch(query, true, true);
                itemLookupAdapter.SetItems(list);
                // Results replace the pick list in the RecyclerView until ShowItemDocument
                // switches back.
                itemListRecyclerView.SetAdapter(itemLookupAdapter);
                searchInProgress = false;
            }
        }

        public async void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.barcodeImage:
                    MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
                    options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();
                    // The camera scanner is set up with the application before each scan and is
                    // limited to the formats CameraBarcodeScannerUtils reports as supported.
                    MobileBarcodeScanner.Initialize(Activity.Application);
                    MobileBarcodeScanner scanner = new MobileBarcodeScanner();

                    // A null result or empty text is ignored, and nothing is looked up.
                    ZXing.Result result = await scanner.Scan(options);
                    if (result != null && !string.IsNullOrEmpty(result.Text))
                    {
                        HandleBarcodeScanned(result.Text);
                    }
                    break;
                case Resource.Id.buttonSubmit:
                    if (itemDocumentItems.Count == 0)
                        return;

                    Intent selectDocument = new Intent();
                    selectDocument.SetClass(Activity, typeof(Activities.SelectDocument.SelectDocumentActivity));
                    selectDocument.PutExtra("LocationCode", locationCode);
                    selectDocument.PutExtra("ValueType", (int)valueType);
                    selectDocument.PutExtra("Value", value);
                    selectDocument.PutExtra("DocumentProcessType", (int)documentProcessType);
                    selectDocument.PutExtra("InputType", (int)inputType);
                    selectDocument.PutExtra("IsReceivePO", isReceivePO);

                    // The first item always fills ItemId and, when one is chosen, VariantId; the
                    // caption starts as its description.
                    string caption = itemDocumentItems[0].Description;
                    selectDocument.PutExtra("ItemId", itemDocumentItems[0].Id);
                    if (itemDocumentItems[0].Variant != null)
                    {
                        selectDocument.PutExtra("VariantId", itemDocumentItems[0].Variant.Id);
                    }
                    // A second item goes in ItemId2 and VariantId2 and extends the caption, so
                    // descriptions Shirt and Socks give "Shirt + Socks".
                    if (itemDocumentItems.Count > 1)
                    {
                        caption += " + " + itemDocumentItems[1].Description;
                        selectDocument.PutExtra("ItemId2", itemDocumentItems[1].Id);
                        if (itemDocumentItems[1].Variant != null)
                        {
                            selectDocument.PutExtra("VariantId2", itemDocumentItems[1].Variant.Id);
                        }
                    }
                    selectDocument.PutExtra("Caption", caption);

                    StartActivity(selectDocument);

                    break;
            }
        }

        public async void HandleBarcodeScanned(string barcode)
        {
            BarcodeLookupResult barcodeLookupResult = await itemModel.ItemGetByBarcode(barcode, true);
            // ClearSearch nulls selectedItem, so it must run before ItemSelected sets it; in the
            // other order, a variant result would find no selected item.
            ClearSearch();

            if (barcodeLookupResult?.Item == null || barcodeLookupResult.Item is UnknownInventoryItem)
            {
                // This is the error feedback for a barcode with no lookup result or an unknown
                // item. The vibration lasts two tone durations plus the delay between them,
                // matching the two tones played below.
                await Task.Delay(200);
                var toneGenerator = new ErrorToneGenerator();
                ((Vibrator)Activity.GetSystemService(Context.VibratorService)).Vibrate(toneGenerator.Duration * 2 + toneGenerator.Delay);
                await toneGenerator.PlaySoundAsync();
                await Task.Delay(toneGenerator.Delay);
                await toneGenerator.PlaySoundAsync();
                return;
            }
            ItemSelected(barcodeLookupResult.Item);
        }
    }
}
