/*
 * Shows the journal lines of one mask, limited to a single area, and lets the user add items to
 * that mask's worksheet by search, camera scan or hardware scanner. Each input path fetches the
 * full item and passes it to ItemSelected. ItemSelected either opens VariantActivity to pick a
 * variant, adds a barcode quantity directly, or continues in ShowJournalLineDialog. After each
 * worksheet change, ShowMask redraws the list and the counts from the shared mask field. One
 * RecyclerView is shared between the journal adapter and the item-search adapter: ItemSearch swaps
 * in the search adapter and ShowMask swaps the journal adapter back. Existing lines are edited,
 * given a new unit or deleted through a popup menu on each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using Presentation.Adapters;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using ZXing.Mobile;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using Presentation.Activities.Lookup;
using System.Threading.Tasks;
using Android.Support.V7.App;
using Infrastructure.BS;
using Presentation.Activities.Base;
using Android.Content;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace Presentation.Activities.Journal
{
    /// <summary>
    /// The fragment is its own listener for search text, popup menu items and the scan button, so
    /// those callbacks below come from the registrations made in OnCreateView and
    /// OverflowClickedAction.
    /// </summary>
    public class JournalFragment : InventoryFragment, Android.Support.V7.Widget.SearchView.IOnQueryTextListener, PopupMenu.IOnMenuItemClickListener, View.IOnClickListener
    {
        /// <summary>
        /// Passed to StartActivityForResult when the variant picker is opened; OnActivityResult
        /// matches on it.
        /// </summary>
        private const int VariantScreenRequestCode = 0;
        private ItemModel itemModel;
        private MaskModel maskModel;
        /// <summary>
        /// Only ShowJournalLineDialog assigns this, so that it can dismiss the previous
        /// journal-line dialog before opening a new one.
        /// </summary>
        private AlertDialog journalDialog;

        /// <summary>
        /// Set by LoadMask when its awaited fetch returns and replaced after a successful send;
        /// ShowMask and every worksheet call read it.
        /// </summary>
        private Mask mask;
        /// <summary>
        /// Area filter, empty when the argument is absent. Only lines whose AreaId equals it are
        /// listed or counted.
        /// </summary>
        private string areaId;

        /// <summary>
        /// Item being added. ItemSelected sets it, the variant result and the dialog callback use
        /// it, and ClearSearch clears it.
        /// </summary>
        private InventoryItem selectedItem;
        /// <summary>
        /// Row whose overflow menu was opened; ShowMask resets it to null.
        /// </summary>
        private JournalLine selectedJournalLine;

        /// <summary>
        /// Guards ItemSearch so that a second submit is ignored while lookups are still awaited.
        /// </summary>
        private bool searchInProgress;
        private ItemLookupAdapter itemLookupAdapter;
        private JournalAdapter maskListAdapter;
        private RecyclerView maskListRecyclerView;
        private Android.Support.V7.Widget.SearchView searchView;
        private TextView lineCount;
        private TextView itemCount;

        public static JournalFragment NewInstance()
        {
            return new JournalFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without this, OnCreateOptionsMenu is not called and the OK and discard actions do
            // not appear.
            SetHasOptionsMenu(true);

            itemModel = new ItemModel(Activity);
            maskModel = new MaskModel(Activity);

            // MaskId, and optionally AreaId, Caption, ItemId and VariantId, all come from the
            // arguments the host sets.
            var maskId = Arguments.GetString("MaskId");
            areaId = Arguments.GetString("AreaId", string.Empty);
            // When debug settings are on, the title is blanked instead of showing the caption.
            if (!AppData.UseDebugSettings(Activity) && Arguments.ContainsKey("Caption"))
                Activity.Title = Arguments.GetString("Caption");
            else
                Activity.Title = "";

            var rootView = ViewUtils.Inflate(inflater, Resource.Layout.MaskDetail, null);
            lineCount = rootView.FindViewById<TextView>(Resource.Id.lineCount);
            itemCount = rootView.FindViewById<TextView>(Resource.Id.itemCount);

            maskListRecyclerView = rootView.FindViewById<RecyclerView>(Resource.Id.itemLookupRecyclerView);
            maskListRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            maskListRecyclerView.HasFixedSize = true;
            maskListRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));

            searchView = rootView.FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.itemSearchView);
            searchView.SetIconifiedByDefault(false);
            searchView.SetOnQueryTextListener(this);

            // The journal adapter is attached by default and restored by ShowMask; ItemSearch
            // attaches the lookup adapter to show search results.
            itemLookupAdapter = new ItemLookupAdapter(ItemClicked);
            maskListAdapter = new JournalAdapter(OverflowClickedAction);

            maskListRecyclerView.SetAdapter(maskListAdapter);

            var scanButton = rootView.FindViewById<ImageView>(Resource.Id.itemScanButton);
            // Tints the scan icon with the title-bar colour through the compat wrapper.
            var wrappedDrawable = DrawableCompat.Wrap(scanButton.Drawable);
            DrawableCompat.SetTint(wrappedDrawable, new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.titleBarBackground)));
            DrawableCompat.Unwrap(wrappedDrawable);
            scanButton.SetOnClickListener(this);

            // Fire-and-forget load: the view is returned before the mask arrives, and ShowMask
            // fills the list once it does.
            LoadMask(maskId);

            return rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Hardware scanner codes are received only while the fragment is resumed; OnPause
            // removes the same delegate.
            AppData.SubscribeToScanner(BarcodeScannerOnBarcodeScanned);
        }

        public override void OnPause()
        {
            AppData.UnsubscribeToScanner(BarcodeScannerOnBarcodeScanned);
            base.OnPause();
        }

        private async void LoadMask(string maskId)
        {
            mask = await maskModel.MaskGetById(maskId);
            ShowMask();
        }

        private void BarcodeScannerOnBarcodeScanned(string code, BarcodeType type)
        {
            // Only codes of type Barcode are handled; other scan types are ignored.
            if (type == BarcodeType.Barcode)
                HandleBarcodeScanned(code);
        }

        void OverflowClickedAction(View view, JournalLine journalLine)
        {
            // Stored for OnMenuItemClick, which the popup calls back on this fragment.
            selectedJournalLine = journalLine;

            PopupMenu menu = new PopupMenu(Activity, view);
            menu.Inflate(Resource.Menu.MaskContextMenu);
            menu.SetOnMenuItemClickListener(this);
            menu.Show();
        }

        public async void OnClick(View v)
        {
            if (v.Id == Resource.Id.itemScanButton)
            {
                // The camera scan is limited to the formats the utility reports as supported.
                MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
                options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();

                // Initialize runs before the scanner is constructed.
                MobileBarcodeScanner.Initialize(Activity.Application);
                var scanner = new MobileBarcodeScanner();
                var result = await scanner.Scan(options);

                // A cancelled or empty scan has no text and is ignored.
                if (result != null && !string.IsNullOrEmpty(result.Text))
                    HandleBarcodeScanned(result.Text);
            }
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // A scan or refresh while a dialog is open runs ShowMask, which clears
            // selectedJournalLine, so the dialog callbacks use this copy.
            var journalLine = selectedJournalLine;
            switch (item.ItemId)
            {
                case Resource.Id.maskmenu_editqty:
                    {
                        // In Edit mode the callback writes the new quantity onto the existing
                        // line, saves that line to the worksheet, then redraws.
                        new JournalLineDialog(journalLine, mask, JournalLineDialog.JournalLineMode.Edit, async qty =>
                        {
                            journalLine.Qty = qty;
                            await maskModel.EditItemInWorksheet(mask.Id, journalLine);
                            ShowMask();
                        }).Show(Activity);
                        return true;
                    }
                case Resource.Id.maskmenu_delete:
                    {
                        DeleteItemInWorkSheet();
                        return true;
                    }
                case Resource.Id.maskmenu_changeuom:
                    {
                        AlertDialog.Builder uomDialog = new AlertDialog.Builder(Activity);
                        uomDialog.SetTitle(Resource.String.choose_uom);
                        List<UnitOfMeasure> itemUoms = journalLine.Item.ItemUOMs;
                        // FindIndex returns -1 when the line's current unit is not among the
                        // item's units, so no radio button starts checked.
                        int selectedIndex = itemUoms.FindIndex(x => x.Id == journalLine.UnitOfMeasure.Id);
                        // The unit ids serve as labels. A click only records the index, and the
                        // change is applied on OK.
                        uomDialog.SetSingleChoiceItems(itemUoms.Select(x => x.Id).ToArray(), selectedIndex, (sender, args) =>
                        {
                            selectedIndex = args.Which;
                        });
                        uomDialog.SetPositiveButton(Resource.String.ok, async (sender, args) =>
                        {
                            // selectedIndex holds the last radio choice. Pressing OK with no
                            // choice while the index is still -1 keeps the line's unit.
                            if (selectedIndex < 0)
                                return;
                            journalLine.UnitOfMeasure = itemUoms[selectedIndex];
                            await maskModel.EditItemInWorksheet(mask.Id, journalLine);
                            ShowMask();
                        });
                        // Cancel closes the dialog and leaves the line unchanged.
                        uomDialog.SetNegativeButton(Resource.String.cancel, (sender, args) => { });
                        uomDialog.Show();
                        return true;
                    }
                default:
                    {
                        // Returning false leaves other menu items unhandled here.
                        return false;
                    }
            }
        }

        private async void DeleteItemInWorkSheet()
        {
            // The line is removed locally only when the server delete succeeds; the list is
            // redrawn either way. A scan during the delete runs ShowMask, which clears
            // selectedJournalLine, so the line is kept here.
            var journalLine = selectedJournalLine;
            if (await maskModel.DeleteItemInWorksheet(mask.Id, journalLine))
                mask.Journal.JournalLines.Remove(journalLine);

            ShowMask();
        }

        private async void ShowMask()
        {
            // Rebuilds the list from the whole journal filtered to areaId and reattaches the
            // journal adapter, which replaces any search results on screen.
            maskListAdapter.SetJournalLines(mask.Journal.JournalLines.Where(line => line.AreaId == areaId).ToList());
            maskListRecyclerView.SetAdapter(maskListAdapter);
            selectedJournalLine = null;

            // Both counts come from the journal's area-aware helpers. The item total is rounded to
            // two decimals, so 3.456 shows as 3.46.
            lineCount.Text = string.Format(GetString(Resource.String.journal_count), mask.Journal.NumberOfJournalLinesWithArea(areaId));
            itemCount.Text = string.Format(GetString(Resource.String.items_count), Math.Round(mask.Journal.NumberOfItemsInJournalLinesWithArea(areaId), 2));

            // Optional item preselection from the arguments. The keys are removed before the first
            // await so that later redraws do not repeat it, and an empty VariantId skips the
            // variant lookup.
            if (Arguments.ContainsKey("ItemId") && Arguments.ContainsKey("VariantId"))
            {
                string itemId = Arguments.GetString("ItemId");
                string variantId = Arguments.GetString("VariantId");
                Arguments.Remove("ItemId");
                Arguments.Remove("VariantId");

                // The variant is attached before ItemSelected runs, so the variant picker is
                // skipped for this item.
                var item = await itemModel.ItemGetByItemId(itemId);
                if (!string.IsNullOrEmpty(variantId))
                {
                    item.Variant = await itemModel.VariantGetById(itemId, variantId);
                }
                ItemSelected(item);
            }
        }

        private async void ItemClicked(InventoryItem item)
        {
            // The search result's barcode is kept and copied onto the freshly fetched item, which
            // replaces the result; if the fetch returns null, nothing more happens.
            Barcode barcode = item.Barcode;
            item = await itemModel.ItemGetByItemId(item.Id);
            if (item != null && barcode != null)
                item.Barcode = barcode;
            if (item == null)
                return;

            ItemSelected(item);
        }

        /// <summary>
        /// A variant item with no variant chosen opens the picker first. Otherwise a positive
        /// barcodeQty from a lookup result is added straight to the worksheet, and anything else
        /// goes to the quantity flow.
        /// </summary>
        private async void ItemSelected(InventoryItem item, decimal barcodeQty = 0)
        {
            selectedItem = item;

            if (item.HasVariants && item.Variant == null)
            {
                var intent = new Intent();
                intent.SetClass(Activity, typeof(VariantActivity));
                intent.PutExtra("ItemId", item.Id);
                StartActivityForResult(intent, VariantScreenRequestCode);
            }
            else if (barcodeQty > 0)
            {
                await maskModel.AddItemToWorksheet(mask, selectedItem, barcodeQty, areaId);
                ClearSearch();
            }
            else
            {
                ShowJournalLineDialog();
            }
        }


        public override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only an OK result from the variant picker is handled. The returned VariantId is
            // fetched onto selectedItem, then the quantity flow continues in
            // ShowJournalLineDialog, not the barcode-quantity branch.
            if (requestCode == VariantScreenRequestCode && resultCode == Result.Ok)
            {
                string variantId = data.Extras.GetString("VariantId");
                selectedItem.Variant = await itemModel.VariantGetById(selectedItem.Id, variantId);
                ShowJournalLineDialog();
            }
            // The base handler is called for every result, the variant result included.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private async void ShowJournalLineDialog()
        {
            // ScanOneAtATime masks skip the dialog and add the mask's fixed quick-scan quantity.
            if (mask.QuantityMethod.MaskQuantityMethod == MaskQuantityMethod.ScanOneAtATime)
            {
                await maskModel.AddItemToWorksheet(mask, selectedItem, mask.QuantityMethod.QuickScanQty, areaId);
                ClearSearch();
            }
            else
            {
                var dialogMode = JournalLineDialog.JournalLineMode.New;

                // For JournalLinesOnly masks, the dialog opens in Edit mode when a line already
                // holds this item and that line has either no variant or the same variant id;
                // otherwise it opens in New mode.
                if (mask.EntryType == MaskEntryType.JournalLinesOnly && mask.Journal.JournalLines.FirstOrDefault(x => x.Item.Id == selectedItem.Id && (x.Item.Variant == null || (selectedItem.Variant != null && x.Item.Variant.Id == selectedItem.Variant.Id))) != null)
                    dialogMode = JournalLineDialog.JournalLineMode.Edit;

                // Only one journal-line dialog stays open, so any previous one is dismissed first.
                if (journalDialog != null)
                    journalDialog.Dismiss();
                // The callback adds the entered quantity, then ClearSearch redraws the list and
                // drops selectedItem.
                journalDialog = new JournalLineDialog(selectedItem, mask, dialogMode, async qty =>
                {
                    await maskModel.AddItemToWorksheet(mask, selectedItem, qty, areaId);
                    ClearSearch();
                })
                .Show(Activity);
            }
        }

        public void ClearSearch()
        {
            // Clears the text without submitting and puts focus back in the search box for the
            // next entry.
            searchView.SetQuery(string.Empty, false);
            searchView.RequestFocus();
            ShowMask();
            selectedItem = null;
        }

        public bool OnQueryTextChange(string newText)
        {
            // newText is empty if we cleared the text
            if (string.IsNullOrEmpty(newText))
            {
                ShowMask();
            }

            // newText ends with \n if we scanned with external scanner
            if (newText.EndsWith("\n"))
            {
                // An external scanner types the code followed by a newline. The trailing newlines
                // are stripped and the rest is handled as a scan, so "12345\n" becomes "12345".
                var barcode = newText.TrimEnd('\n');
                HandleBarcodeScanned(barcode);
                return true;
            }
            return false;
        }

        public async void HandleBarcodeScanned(string barcode)
        {
            // The lookup passes true here, where ItemSearch passes false. The search box is
            // cleared before the result is handled.
            var barcodeLookupResult = await itemModel.ItemGetByBarcode(barcode, true);
            ClearSearch();
            HandleBarcodeScanned(barcodeLookupResult);
        }

        public async void HandleBarcodeScanned(BarcodeLookupResult barcodeLookupResult)
        {
            // If nothing was found, or only an unknown-item placeholder, the device waits 200 ms
            // and then vibrates for two tone lengths plus the gap while the error tone plays twice
            // with the generator's delay between. With a 150 ms tone and a 100 ms delay, the
            // vibration lasts 400 ms.
            if (barcodeLookupResult?.Item == null || barcodeLookupResult.Item is UnknownInventoryItem)
            {
                await Task.Delay(200);
                ErrorToneGenerator toneGenerator = new ErrorToneGenerator();
                Vibrator v = (Vibrator)Activity.GetSystemService(Context.VibratorService);
                v.Vibrate((toneGenerator.Duration * 2) + toneGenerator.Delay);
                await toneGenerator.PlaySoundAsync();
                await Task.Delay(toneGenerator.Delay);
                await toneGenerator.PlaySoundAsync();
            }
            else
            {
                // A found item goes to ItemSelected with the quantity from the lookup result.
                ItemSelected(barcodeLookupResult.Item, barcodeLookupResult.Qty);
            }
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Returning true marks the submit as handled.
            ItemSearch(query);
            return true;
        }
        private async void ItemSearch(string query)
        {
            // A submit made while a search is still awaiting is dropped, not queued.
            if (!searchInProgress)
            {
                searchInProgress = true;
                // The query is first tried as a barcode, and a real item takes the scan path.
                // Otherwise a text search on the current search-box text fills the lookup adapter,
                // which stays on screen until ShowMask runs.
                var barcodeResult = await itemModel.ItemGetByBarcode(query, false);
                if (barcodeResult?.Item != null && !(barcodeResult.Item is UnknownInventoryItem))
                    HandleBarcodeScanned(barcodeResult);
                else
                {
                    var items = await itemModel.ItemSearch(searchView.Query, false, true);
                    itemLookupAdapter.SetItems(items);
                    maskListRecyclerView.SetAdapter(itemLookupAdapter);
                }
                searchInProgress = false;
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.Ok_discard, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_ok:
                    {
                        SendWorkSheet();
                        return true;
                    }
                case Resource.Id.action_discard:
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                        builder.SetMessage(Resource.String.discard_journal);
                        // Discard asks for confirmation, and the activity closes only when
                        // clearing the worksheet succeeds.
                        builder.SetPositiveButton(Resource.String.yes, async (sender, args) =>
                        {
                            if (await maskModel.ClearWorksheet(mask))
                                Activity.Finish();
                        });
                        builder.SetNegativeButton(Resource.String.cancel, (sender, args) => { });
                        builder.Show();
                        // This case breaks instead of returning, so discard also reaches the base
                        // handler.
                        break;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

        private async void SendWorkSheet()
        {
            // Sends with the terminal's store, terminal and staff ids. On success the mask is
            // reloaded by id and redrawn.
            if (await maskModel.SendWorksheet(mask, AppData.Terminal.Store.Id, AppData.Terminal.Id, AppData.Terminal.Staff.Id))
            {
                mask = await maskModel.MaskGetById(mask.Id);
                ShowMask();
            }
        }
    }
}
