/*
 * Shows an inventory document's lines and lets the user add quantities by hardware scan, camera
 * scan, a newline-ended search query, or item search, and edit or clear single lines from a popup
 * menu. OnCreateView reads the fragment arguments and loads the document in one of three ways.
 * Those are a local copy, a search, or the model, where the model path first offers to resume a
 * downloaded copy. LoadDocumentLines then filters the lines for the adapter and refreshes the
 * footer. A chosen item passes through ProcessItemVariant, which may detour through the variant
 * screen and resume in OnActivityResult, then ProcessItem, ProcessItemQty and ChangeLine, which
 * sets needsToSave. The options menu and GoBack save, send, delete or reset the document, and
 * scanner and broadcast subscriptions exist only between OnResume and OnPause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Infrastructure.BS;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.Utils.AppSettings;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace Presentation.Activities.Document
{
    /// <summary>
    /// Serves as its own query, popup, click, spinner and broadcast listener, so each callback
    /// below is routed here by the views it registers itself on.
    /// </summary>
    public class DocumentFragment : InventoryFragment, SearchView.IOnQueryTextListener, PopupMenu.IOnMenuItemClickListener, View.IOnClickListener, Spinner.IOnItemSelectedListener, IBroadcastObserver
    {
        /// <summary>
        /// Request code for the variant picker; OnActivityResult only acts on results carrying this
        /// code.
        /// </summary>
        private const int VariantScreenRequestCode = 0;

        /// <summary>
        /// The quantity dialog currently shown, kept so that opening a new one can dismiss the
        /// previous one instead of stacking them.
        /// </summary>
        private AlertDialog documentLineDialog;
        /// <summary>
        /// Line whose overflow menu was opened; set in DocumentOverflowMenuClicked and read then
        /// cleared in OnMenuItemClick.
        /// </summary>
        private DocumentLine selectedDocumentLine;
        private DocumentInputType inputType;
        private string locationCode;
        private bool isReceivePO;
        /// <summary>
        /// Set by every change to quantities or lines and cleared only by a successful
        /// SaveDocument; GoBack asks to save while it is true.
        /// </summary>
        private bool needsToSave;
        private MelriVik.Omni.Domain.DataModel.Inventory.Documents.Document document;
        private DocumentLineAdapter documentLineAdapter;
        private ItemLookupAdapter itemLookupAdapter;
        private DocumentModel documentModel;
        private ItemModel itemModel;
        /// <summary>
        /// True when the document came from local storage, which selects the local rather than the
        /// network options menu.
        /// </summary>
        private bool isLocal;
        /// <summary>
        /// Item and input method held across the variant screen round trip so OnActivityResult can
        /// resume processing.
        /// </summary>
        private InventoryItem selectedItem;
        private DocumentLineInputMethod selectedInputMethod;
        private List<DocumentFilter> documentFilters;
        private List<string> filterNames;
        /// <summary>
        /// Starts at the enum's default value and is only applied to BlindRecount documents;
        /// changed through the spinner via SetFilter.
        /// </summary>
        private DocumentFilter filter;
        /// <summary>
        /// Keeps ItemSearch from starting a second lookup while one is still awaiting; submissions
        /// made meanwhile are dropped.
        /// </summary>
        private bool searchInProgress;

        private RecyclerView documentLineRecyclerView;
        private SearchView searchView;
        private Spinner documentFilterSpinner;
        private View searchViewContainer;
        private View emptyView;
        private TextView lineCount;
        private TextView itemCount;

        /// <summary>
        /// Attaches no arguments; OnCreateView reads DocumentId, InputType, LocationCode and the
        /// other flags from Arguments, so the caller has to supply that bundle.
        /// </summary>
        public static DocumentFragment NewInstance()
        {
            return new DocumentFragment();
        }

        /// <summary>
        /// Builds the models, reads the arguments, wires the views and starts loading. The load
        /// methods are async void, so the view is returned before the document arrives, and the
        /// list stays empty until LoadDocumentLines runs.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            documentModel = new DocumentModel(Activity);
            itemModel = new ItemModel(Activity);

            SetHasOptionsMenu(true);

            string documentId = Arguments.GetString("DocumentId", string.Empty);
            // A missing InputType reads as 0 and is cast to the enum as is.
            inputType = (DocumentInputType)Arguments.GetInt("InputType");
            locationCode = Arguments.GetString("LocationCode", string.Empty);
            isReceivePO = Arguments.GetBoolean("IsReceivePO", false);
            var localOnly = Arguments.GetBoolean("LocalOnly", false);
            var isSearch = Arguments.GetBoolean("IsSearch", false);

            if (!AppData.UseDebugSettings(Activity))
            {
                // The caption replaces the activity title only when debug settings are off.
                Activity.Title = Arguments.GetString("Caption", string.Empty);
            }
            
            var view = ViewUtils.Inflate(inflater, Resource.Layout.document, null, true);
            lineCount = view.FindViewById<TextView>(Resource.Id.tvLineCount);
            itemCount = view.FindViewById<TextView>(Resource.Id.tvItemCount);

            documentLineRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvDocumentLines);
            emptyView = view.FindViewById(Resource.Id.llEmptyView);

            var imageView = view.FindViewById<ImageView>(Resource.Id.writeOffPhtoImageView);
            ImageUtils.TintImage(imageView.Drawable, new Color(ContextCompat.GetColor(Activity, Resource.Color.mainColor)));

            documentLineRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            documentLineRecyclerView.HasFixedSize = true;

            documentLineRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));

            searchViewContainer = view.FindViewById(Resource.Id.llSearchView);
            searchView = view.FindViewById<SearchView>(Resource.Id.svItemSearch);
            searchView.SetIconifiedByDefault(false);
            searchView.SetOnQueryTextListener(this);

            // Must stay in the same order as filterNames: the spinner position picked by the user
            // indexes both lists, so a mismatch would apply a different filter than the one shown.
            documentFilters = new List<DocumentFilter>
            {
                DocumentFilter.All,
                DocumentFilter.EnteredItems,
                DocumentFilter.RemainingItems,
            };

            filterNames = new List<string>
            {
                GetString(Resource.String.document_all),
                GetString(Resource.String.document_entered),
                GetString(Resource.String.document_remaining),
            };
            documentFilterSpinner = view.FindViewById<Spinner>(Resource.Id.spnDocumentFilter);
            ArrayAdapter adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, filterNames);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            documentFilterSpinner.Adapter = adapter;

            documentLineAdapter = new DocumentLineAdapter(inputType, DocumentOverflowMenuClicked);
            itemLookupAdapter = new ItemLookupAdapter(ItemLookupItemClicked);

            // The filter spinner is only shown for BlindRecount, matching LoadDocumentLines, which
            // applies the filter only for that input type.
            if (inputType == DocumentInputType.BlindRecount)
            {
                documentFilterSpinner.Visibility = ViewStates.Visible;
            }
            else
            {
                documentFilterSpinner.Visibility = ViewStates.Gone;
            }

            var barcodeScannerImage = view.FindViewById<ImageView>(Resource.Id.barcodeScannerImageView);
            // The drawable is wrapped so DrawableCompat can tint it on all API levels, then
            // unwrapped once the tint is applied.
            var barcodeDrawable = DrawableCompat.Wrap(barcodeScannerImage.Drawable);
            DrawableCompat.SetTint(barcodeDrawable, new Color(ContextCompat.GetColor(Activity, Resource.Color.mainColor)));
            DrawableCompat.Unwrap(barcodeDrawable);
            barcodeScannerImage.SetOnClickListener(this);

            // Precedence is LocalOnly, then IsSearch, then a normal load, so LocalOnly wins when
            // both flags are set.
            if (localOnly)
            {
                LoadLocalDocument(documentId);
            }
            else if (isSearch)
            {
                DocumentSearch(documentId); 
            }
            else
            {
                LoadDocument(documentId);
            }

            return view;
        }

        /// <summary>
        /// Registers for activity broadcasts, which is how failed loads close the screen, and for
        /// hardware scans; OnPause removes both so a paused fragment receives neither.
        /// </summary>
        public override void OnResume() 
        {
            base.OnResume();
            if (Activity is InventoryActivity)
            {
                (Activity as InventoryActivity).AddObserver(this);
            }

            AppData.SubscribeToScanner(BarcodeScanned);
        }

        public override void OnPause()
        {
            AppData.UnsubscribeToScanner(BarcodeScanned);
            if (Activity is InventoryActivity)
            {
                (Activity as InventoryActivity).RemoveObserver(this);
            }

            base.OnPause();
        }

        /// <summary>
        /// Marks the document local and invalidates the menu after the lines are loaded, so
        /// OnCreateOptionsMenu now sees a non-null document and inflates the local menu.
        /// </summary>
        private async void LoadLocalDocument(string documentId)
        {
            LoadDocumentLines(await documentModel.GetLocalDocument(documentId));
            isLocal = true;
            (Activity as InventoryActivity).SupportInvalidateOptionsMenu();
        }

        /// <summary>
        /// When the search finds nothing, a finish broadcast is sent; BroadcastReceived picks it up
        /// and closes the activity.
        /// </summary>
        private async void DocumentSearch(string documentId)
        {
            var document = await documentModel.DocumentSearch(documentId, AppData.Terminal.Id);
            if (document == null)
            {
                Utils.Utils.BroadcastUtils.SendBroadcast(Activity, Utils.Utils.BroadcastUtils.FinishActivityAction);
            }
            else
            {
                LoadDocumentLines(document);
                isLocal = false;
                (Activity as InventoryActivity).SupportInvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// First pass (checkLocal true) asks the model for a downloaded copy. When none exists, or
        /// it is an UnknownDocument, it recurses with checkLocal false to fetch the document
        /// without the local flag. If one exists, the user chooses between resuming it and fetching
        /// a fresh one. Any dialog result other than yes or no loads nothing.
        /// </summary>
        private async void LoadDocument(string documentId, bool checkLocal = true)
        {
            if (checkLocal)
            {
                var localDocument = await documentModel.GetDocument(documentId, AppData.Terminal.Store.Id, AppData.Terminal.Id, inputType, locationCode, isReceivePO, true);
                if (localDocument == null || localDocument is UnknownDocument)
                {
                    LoadDocument(documentId, false);
                    return;
                }

                // A downloaded document exists, so ask the user if we want to import the local document (or download a new one)
                InventoryDialog dialog = new InventoryDialog(Activity);
                dialog.SetMessage(Resource.String.document_local)
                    .SetPositiveButton(Resource.String.yes)
                    .SetNegativeButton(Resource.String.no);

                var result = await dialog.Show();
                if (result == InventoryDialog.PosDialogResult.Positive)
                {
                    LoadDocumentLines(localDocument);
                    isLocal = true;
                    (Activity as InventoryActivity).SupportInvalidateOptionsMenu();
                }
                else if (result == InventoryDialog.PosDialogResult.Negative)
                {
                    LoadDocument(documentId, false);
                    return;
                }
            }
            else
            {
                // Network path: a missing or unknown document closes the screen through the finish
                // broadcast.
                var document = await documentModel.GetDocument(documentId, AppData.Terminal.Store.Id, AppData.Terminal.Id, inputType, locationCode, isReceivePO, false);
                if (document == null || document is UnknownDocument)
                {
                    Utils.Utils.BroadcastUtils.SendBroadcast(Activity, Utils.Utils.BroadcastUtils.FinishActivityAction);
                }
                else
                {
                    LoadDocumentLines(document);
                    isLocal = false;
                    (Activity as InventoryActivity).SupportInvalidateOptionsMenu();
                }
            }
        }

        /// <summary>
        /// The barcode type from the hardware scanner is not used; only the text goes on to the
        /// lookup.
        /// </summary>
        private void BarcodeScanned(string code, BarcodeType type)
        {
            HandleBarcodeScanned(code);
        }

        /// <summary>
        /// A null argument keeps the current document, so SetFilter and later changes can redraw
        /// from this.document. The method also resets the search box and switches the list back
        /// from item search results to the document lines.
        /// </summary>
        private void LoadDocumentLines(MelriVik.Omni.Domain.DataModel.Inventory.Documents.Document document)
        {
            if (document != null)
            {
                this.document = document;
            }

            // The listener is attached only on the first call, after the selection is set to the
            // current filter, so this initial SetSelection is not delivered through it.
            if (documentFilterSpinner.OnItemSelectedListener == null)
            {
                documentFilterSpinner.SetSelection(documentFilters.IndexOf(filter));
                documentFilterSpinner.OnItemSelectedListener = this;
            }

            // Clears the query without submitting it, so the cleared text does not start a search.
            searchView.SetQuery(string.Empty, false);
            searchView.RequestFocus();

            documentLineRecyclerView.SetAdapter(documentLineAdapter);

            // A null or unknown document hides the list and search and shows the empty view
            // instead.
            if (this.document == null || this.document is UnknownDocument)
            {
                documentLineRecyclerView.Visibility = ViewStates.Gone;
                searchViewContainer.Visibility = ViewStates.Gone;
                emptyView.Visibility = ViewStates.Visible;
                return;
            }

            documentLineRecyclerView.Visibility = ViewStates.Visible;
            searchViewContainer.Visibility = ViewStates.Visible;
            emptyView.Visibility = ViewStates.Gone;

            List<DocumentLine> newLines = null;

            // The footer is computed from the whole document, not from the filtered list built
            // below.
            UpdateFooterInformation();

            // BlindRecount honours the spinner filter. EnteredItems keeps lines with an entered
            // quantity that differs from Qty: with Qty 5, entered 3 is shown, while entered 5 and
            // entered 0 are hidden. RemainingItems keeps lines with nothing entered.
            if (inputType == DocumentInputType.BlindRecount) 
            {
                if (filter == DocumentFilter.All)
                {
                    newLines = document.DocumentLines;
                }
                else if (filter == DocumentFilter.EnteredItems)
                {
                    newLines = new List<DocumentLine>();
                    foreach (var documentLine in document.DocumentLines)
                    {
                        if (documentLine.EnteredQty > 0 && documentLine.EnteredQty != documentLine.Qty)
                        {
                            newLines.Add(documentLine);
                        }
                    }
                }
                else if (filter == DocumentFilter.RemainingItems)
                {
                    newLines = new List<DocumentLine>();
                    foreach (var documentLine in document.DocumentLines)
                    {
                        if (documentLine.EnteredQty == 0)
                        {
                            newLines.Add(documentLine);
                        }
                    }
                }
            }
            else if (inputType == DocumentInputType.Count)
            {
                // Count documents show only lines that already have a positive entered quantity,
                // so lines appear as they are scanned.
                newLines = new List<DocumentLine>();
                foreach (var documentLine in document.DocumentLines)
                {
                    if (documentLine.EnteredQty > 0)
                    {
                        newLines.Add(documentLine);
                    }
                }
            }
            else if (inputType == DocumentInputType.WriteOff)
            {
                // WriteOff and every other input type pass the document's own list to the adapter,
                // as All does for BlindRecount.
                newLines = document.DocumentLines;
            }
            else
            {
                newLines = document.DocumentLines;
            }

            documentLineAdapter.SetItems(newLines);
        }

        /// <summary>
        /// Does nothing before a document is loaded, and leaves the footer text unchanged for input
        /// types other than the three handled here.
        /// </summary>
        private void UpdateFooterInformation()
        {
            if (document == null)
            {
                return;
            }

            if (inputType == DocumentInputType.BlindRecount)
            {
                // BlindRecount shows all lines plus items against total quantity, both rounded to
                // 2 decimals. With 12.004 items and a total of 12, both show 12.00 and the count
                // turns gray; any difference keeps it in the main color.
                lineCount.Text = string.Format(GetString(Resource.String.document_line_count), document.DocumentLines == null ? 0 : document.DocumentLines.Count);
                var numberOfItems = Math.Round(document.NumberOfItems, 2);
                var totalQtyWithAddedLines = Math.Round(document.TotalQtyWithAddedLines, 2);
                itemCount.Text = string.Format(GetString(Resource.String.blind_recount_count), numberOfItems, totalQtyWithAddedLines);

                if (numberOfItems == totalQtyWithAddedLines)
                {
                    itemCount.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.graySecondary)));
                }
                else
                {
                    itemCount.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.mainColor)));
                }
            }
            else if (inputType == DocumentInputType.Count)
            {
                // For Count, the line count only includes lines with a positive entered quantity,
                // matching the lines LoadDocumentLines shows.
                lineCount.Text = string.Format(GetString(Resource.String.document_line_count), document.DocumentLines == null ? 0 : document.DocumentLines.Count(x => x.EnteredQty > 0));
                itemCount.Text = string.Format(GetString(Resource.String.document_item_count), document.NumberOfItems);
            }
            else if (inputType == DocumentInputType.WriteOff)
            {
                lineCount.Text = string.Format(GetString(Resource.String.document_line_count), document.DocumentLines == null ? 0 : document.DocumentLines.Count);
                itemCount.Text = string.Format(GetString(Resource.String.document_item_count), document.NumberOfItems);
            }
        }

        /// <summary>
        /// Stores the filter and redraws from the current document; called from OnItemSelected.
        /// </summary>
        private void SetFilter(DocumentFilter filter)
        {
            this.filter = filter;
            LoadDocumentLines(document);
        }

        private void DocumentOverflowMenuClicked(View view, DocumentLine documentLine)
        {
            // The line is stored here because the popup's item callback only receives the menu
            // item, not the line it was opened for.
            this.selectedDocumentLine = documentLine;  // This needs to be saved, because in the Item_Click event the len in the PopupMenu is 0

            PopupMenu popup = new PopupMenu(Activity, view);
            popup.Inflate(Resource.Menu.document_line_popup_menu);
            popup.SetOnMenuItemClickListener(this);
            popup.Show();
        }

        /// <summary>
        /// Edit replaces the line's entered quantity with the dialog value, unlike ChangeLine,
        /// which adds to it. Delete removes lines whose Qty is 0 from the document and, for other
        /// lines, only resets the entered quantity to 0. Both set needsToSave.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            // Copied to a local and cleared first; the dialog callbacks below capture this local,
            // so they still see the line after the field is reset.
            var documentLine = selectedDocumentLine; // Resetting the selectedDocumentLine on item_click sets it to 0, so we save the selected line for a bit
            selectedDocumentLine = null;

            switch (item.ItemId)
            {
                case Resource.Id.edit:
                    // Close the old dialog if it exists, else a new one will open on top of it
                    if (documentLineDialog != null)
                    {
                        documentLineDialog.Dismiss();
                    }

                    DocumentLineDialog dialog = new DocumentLineDialog(documentLine, documentLine.InputMethod, DocumentLineDialog.DocumentLineMode.Edit, (line, method, qty) =>
                    {
                        line.EnteredQty = qty;                            

                        documentLineAdapter.NotifyDataSetChanged();
                        UpdateFooterInformation();
                        needsToSave = true;
                    });

                    documentLineDialog = dialog.Show(Activity);

                    break;
                case Resource.Id.delete:
                    AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                    builder.SetTitle(documentLine.Item.Description);
                    builder.SetMessage(Resource.String.document_line_delete);
                    builder.SetNegativeButton(Resource.String.no, (object sender, DialogClickEventArgs args) =>
                                         {
                                             // Do nothing
                                         });
                    builder.SetPositiveButton(Resource.String.yes, (object sender, DialogClickEventArgs args) =>
                    {
                        // Removing a line changes the list itself, so it is rebuilt through
                        // LoadDocumentLines; resetting a quantity only needs the adapter
                        // refreshed.
                        if (documentLine.Qty == 0m)
                        {
                            document.DocumentLines.Remove(documentLine);
                            LoadDocumentLines(document);
                        }
                        else
                        {
                            documentLine.EnteredQty = 0m;
                            documentLineAdapter.NotifyDataSetChanged();
                        }

                        UpdateFooterInformation();
                        needsToSave = true;
                    });
                    builder.Show();
                    break;
            }

            return false;
        }

        /// <summary>
        /// Camera scan through ZXing, limited to the formats CameraBarcodeScannerUtils reports. A
        /// cancelled scan (null result) or empty text is ignored, and a read barcode takes the same
        /// path as a hardware scan.
        /// </summary>
        public async void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.barcodeScannerImageView:
                    var options = new ZXing.Mobile.MobileBarcodeScanningOptions
                                  {
                                      PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats()
                                  };

                    // Initialize is called with the application before the scanner is created, on
                    // every tap.
                    ZXing.Mobile.MobileBarcodeScanner.Initialize(Activity.Application);
                    var scanner = new ZXing.Mobile.MobileBarcodeScanner();

                    var scanResult = await scanner.Scan(options);
                    if (scanResult != null)
                    {
                        var barcode = scanResult.Text;

                        if (!string.IsNullOrEmpty(barcode))
                        {
                            HandleBarcodeScanned(barcode);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when a search result is tapped. The full item is reloaded by id, and the barcode
        /// from the search result is put back on it because it tells ProcessItem which unit of
        /// measure line to match. Unknown items are dropped silently.
        /// </summary>
        private async void ItemLookupItemClicked(InventoryItem item)
        {
            var barcode = item.Barcode;  // this contains info on UOM needed to pre-select the right unit
            item = await itemModel.ItemGetByItemId(item.Id);
            if (item != null)
            {
                if (barcode != null)
                {
                    item.Barcode = barcode;
                }
            }

            if (item is UnknownInventoryItem)
            {
                return;
            }

            ProcessItemVariant(item, DocumentLineInputMethod.Item);
        }

        /// <summary>
        /// Text ending in a newline is taken as a scanned barcode: "12345\n" is looked up as
        /// "12345" and true is returned to mark the change as handled. Clearing the box switches
        /// the list back from search results to the document lines.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (newText.EndsWith("\n"))
            {
                var barcode = newText.TrimEnd('\n');

                HandleBarcodeScanned(barcode);

                return true;
            }

            if (string.IsNullOrEmpty(newText))
            {
                documentLineRecyclerView.SetAdapter(documentLineAdapter);
            }

            return false;
        }

        /// <summary>
        /// Returns false so the SearchView keeps its default submit handling after the search
        /// starts.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            ItemSearch(query);
            return false;
        }

        /// <summary>
        /// An exact barcode match is processed like a scan. Otherwise the free-text results replace
        /// the document lines in the list until the query is cleared or LoadDocumentLines runs
        /// again.
        /// </summary>
        private async void ItemSearch(string query)
        {
            if (!searchInProgress)
            {
                searchInProgress = true;

                var barcodeReply = await itemModel.ItemGetByBarcode(query, false);
                if (barcodeReply?.Item != null && !(barcodeReply.Item is UnknownInventoryItem))
                {
                    HandleBarcodeScanned(barcodeReply);
                }
                else
                {
                    var items = await itemModel.ItemSearch(query, false, true);
                    itemLookupAdapter.SetItems(items);
                    documentLineRecyclerView.SetAdapter(itemLookupAdapter);
                }

                searchInProgress = false;
            }
        }

        /// <summary>
        /// Takes the largest numeric line id and adds 100, skipping ids that parse as GUIDs. Ids
        /// "100" and "250" give "350"; an empty document or one with only GUID ids gives "100".
        /// </summary>
        private string GetNextLineNumber()
        {
            int nextLine = 0;

            // Try to parse the ID of this as an int, if this fails then IDs are already handled in some other way
            foreach (var line in document.DocumentLines)
            {
                Guid guid = Guid.Empty;
                if (!Guid.TryParse(line.Id, out guid))
                {
                    if (Convert.ToInt32(line.Id) > nextLine)
                    {
                        nextLine = Convert.ToInt32(line.Id);
                    }
                }   
            }

            nextLine += 100;

            return nextLine.ToString();
        }

        /// <summary>
        /// Stores the item and input method before deciding, so the variant screen's result can
        /// resume with them. An item with variants but no chosen variant opens the variant picker
        /// and stops here. When processing resumes in OnActivityResult, ProcessItem runs without a
        /// barcode quantity, so 0 is used.
        /// </summary>
        private void ProcessItemVariant(InventoryItem item, DocumentLineInputMethod inputMethod, decimal barcodeQty = 0)
        {
            this.selectedItem = item;
            this.selectedInputMethod = inputMethod;

            if (item.HasVariants && item.Variant == null)
            {
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(Lookup.VariantActivity));
                intent.PutExtra("ItemId", item.Id);
                StartActivityForResult(intent, VariantScreenRequestCode);

                return;
            }

            ProcessItem(item, inputMethod, barcodeQty);
        }

        /// <summary>
        /// Only an OK result for the variant request fetches the chosen variant and resumes
        /// processing. selectedItem is cleared after every result, including cancels, once any
        /// awaited processing has run.
        /// </summary>
        public override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == VariantScreenRequestCode && resultCode == Result.Ok)
            {
                var variantID = data.Extras.GetString("VariantId");
                selectedItem.Variant = await itemModel.VariantGetById(selectedItem.Id, variantID);
                ProcessItem(selectedItem, selectedInputMethod);
            }

            selectedItem = null;
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Finds an existing line for the same item id. If the item carries a variant, the line's
        /// variant must have the same id. If the item's barcode names a unit of measure, the line
        /// must use that unit. A scan of item A with a BOX barcode only matches A's BOX line, while
        /// a scan without a unit matches A's first line.
        /// </summary>
        private void ProcessItem(InventoryItem item, DocumentLineInputMethod inputMethod, decimal barcodeQty = 0)
        {
            var documentLine = document.DocumentLines.FirstOrDefault(line => line.Item.Id == item.Id &&
                                                                             (item.Variant == null || 
                                                                               (line.Item.Variant != null && line.Item.Variant.Id == item.Variant.Id)) &&
                                                                             (item.Barcode == null || string.IsNullOrEmpty(item.Barcode.UnitOfMeasureId) || 
                                                                               line.UnitOfMeasure.Id == item.Barcode.UnitOfMeasureId));

            // Add new line if necessary
            if (documentLine == null)
            {
                // WriteOff documents get the new line without asking; other types ask first, and
                // declining adds nothing.
                if (inputType == DocumentInputType.WriteOff)
                {
                    // New lines get a numeric id from GetNextLineNumber, the item's current unit
                    // for this document, and an unknown vendor. They are only added to the
                    // document inside ProcessItemQty.
                    documentLine = new DocumentLine(GetNextLineNumber());
                    documentLine.Item = item;
                    documentLine.UnitOfMeasure = item.GetCurrentUom(document);
                    documentLine.Vendor = new UnknownVendor(string.Empty);
                    ProcessItemQty(documentLine, inputMethod, true, barcodeQty);
                }
                else
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                    builder.SetMessage(Resource.String.document_item_not_in_existing_document)
                           .SetPositiveButton(Resource.String.yes, (object sender, DialogClickEventArgs args) =>
                           {
                               documentLine = new DocumentLine(GetNextLineNumber());
                               documentLine.Item = item;
                               documentLine.UnitOfMeasure = item.GetCurrentUom(document);
                               documentLine.Vendor = new UnknownVendor(string.Empty);
                               ProcessItemQty(documentLine, inputMethod, true, barcodeQty);
                           })
                           .SetNegativeButton(Resource.String.no, (object sender, DialogClickEventArgs args) => { });

                    builder.Show();
                }
                return;
            }

            // The matched line takes the scanned item object, so its variant and barcode data
            // replace what the line held.
            documentLine.Item = item;
            ProcessItemQty(documentLine, inputMethod, false, barcodeQty);
        }

        /// <summary>
        /// With EveryScan and no barcode quantity, a dialog asks for the amount, and a new line
        /// joins the document only when that dialog confirms. A quantity carried by the barcode is
        /// applied directly. Other quantity methods add the barcode quantity when positive, else
        /// QuickScanQty: with QuickScanQty 1 and 4 entered, the line becomes 5.
        /// </summary>
        private void ProcessItemQty(DocumentLine documentLine, DocumentLineInputMethod inputMethod, bool addToList, decimal barcodeQty = 0)
        {
            // Now number of a item (or serial number) has been scanned, so now we add Qty to the entry or change it if barcode has qty on it (by weight)
            if (document.QuantityMethod == DocumentQuantityMethod.EveryScan)
            {
                // Close the old dialog if it exists, else a new one will open on top of it
                if (documentLineDialog != null)
                {
                    documentLineDialog.Dismiss();
                }

                if (barcodeQty == 0)
                {
                    var dialog = new DocumentLineDialog(documentLine, inputMethod, DocumentLineDialog.DocumentLineMode.New, (line, method, qty) =>
                    {
                        if (addToList)
                        {
                            document.DocumentLines.Add(documentLine);
                        }

                        ChangeLine(line, method, qty);
                    });

                    documentLineDialog = dialog.Show(Activity);
                }
                else
                {
                    if (addToList)
                    {
                        document.DocumentLines.Add(documentLine);
                    }

                    ChangeLine(documentLine, inputMethod, barcodeQty);
                }

            }
            else
            {
                if (addToList)
                {
                    document.DocumentLines.Add(documentLine);
                }

                if (barcodeQty > 0)
                {
                    ChangeLine(documentLine, inputMethod, barcodeQty);
                }
                else
                {
                    ChangeLine(documentLine, inputMethod, document.QuickScanQty);
                }
            }
        }

        /// <summary>
        /// Adds rather than replaces, so entered 2.5 plus 1 gives 3.5. It then redraws the list and
        /// footer, which lets Count documents show a newly entered line, and marks the document
        /// unsaved.
        /// </summary>
        private void ChangeLine(DocumentLine documentLine, DocumentLineInputMethod inputMethod, decimal qty)
        {
            documentLine.EnteredQty = qty + documentLine.EnteredQty;
            documentLine.InputMethod = inputMethod;

            LoadDocumentLines(document);
            needsToSave = true;
        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // The position indexes documentFilters, which is kept in the same order as the
            // spinner's filterNames.
            SetFilter(documentFilters[position]);
        }

        /// <summary>
        /// Required by the listener interface; no selection leaves the current filter in place.
        /// </summary>
        public void OnNothingSelected(AdapterView parent)
        {

        }

        /// <summary>
        /// On failure the user is told and the document's blind recount counter is increased before
        /// false is returned, so each failed send attempt counts once.
        /// </summary>
        private bool ValidateDocumentLineEntries()
        {
            var areAllEntriesValid = document.ValidateDocumentLineEntries();

            if (!areAllEntriesValid)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetMessage(Resource.String.blind_recount_wrong)
                       .SetPositiveButton(Resource.String.ok, (object sender, DialogClickEventArgs args) => { });

                builder.Show();

                document.IncreaseBlindRecountCounter();
            }

            return areAllEntriesValid;
        }

        /// <summary>
        /// Adds no items until a document is loaded; the load methods call
        /// SupportInvalidateOptionsMenu so this runs again once document and isLocal are set.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            if (document == null)
            {
                return;
            }

            if (isLocal)
            {
                inflater.Inflate(Resource.Menu.document_local_menu, menu);
            }
            else
            {
                inflater.Inflate(Resource.Menu.document_network_menu, menu);
            }
        }

        /// <summary>
        /// Reset empties the document through ClearDocument after confirmation and marks it
        /// unsaved; delete and send confirm in their own methods. The base result is returned for
        /// every item.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.reset:
                    AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                    builder.SetMessage(Resource.String.document_line_reset)
                           .SetPositiveButton(Resource.String.yes, (object sender, DialogClickEventArgs args) =>
                    {
                        document.ClearDocument();
                        LoadDocumentLines(document);
                        needsToSave = true;
                    })
                           .SetNegativeButton(Resource.String.no, (object sender, DialogClickEventArgs args) => { });

                    builder.Show();
                    break;
                case Resource.Id.delete:
                    DeleteWithConfirmation();
                    break;
                case Resource.Id.save:
                    SaveDocument();
                    break;
                case Resource.Id.send:
                    SendDocumentWithConfirmation();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Sending only happens after validation passes and the user confirms, and it passes the
        /// location code from the arguments. The activity closes only on a successful send; a
        /// failed send leaves the screen and its unsaved state as they were.
        /// </summary>
        private async void SendDocumentWithConfirmation()
        {
            if (ValidateDocumentLineEntries())
            {
                InventoryDialog dialog = new InventoryDialog(Activity);
                dialog.SetMessage(Resource.String.document_send)
                        .SetPositiveButton(Resource.String.yes)
                        .SetNegativeButton(Resource.String.no);

                var result = await dialog.Show();
                if (result == InventoryDialog.PosDialogResult.Positive)
                {
                    var sendResult = await documentModel.SendDocument(document, locationCode);
                    if (sendResult)
                    {
                        Activity.Finish();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes after confirmation and closes the activity only if the model reports success.
        /// </summary>
        private async void DeleteWithConfirmation()
        {
            InventoryDialog dialog = new InventoryDialog(Activity);
            dialog.SetMessage(Resource.String.document_delete)
                .SetPositiveButton(Resource.String.yes)
                .SetNegativeButton(Resource.String.no);

            var result = await dialog.Show();
            if (result == InventoryDialog.PosDialogResult.Positive)
            {
                var deleteResult = await documentModel.DeleteDocument(document);
                if (deleteResult)
                {
                    Activity.Finish();
                }
            }
        }

        /// <summary>
        /// needsToSave is cleared only on success, so a failed save still triggers the save prompt
        /// in GoBack.
        /// </summary>
        private async void SaveDocument()
        {
            var saveResult = await documentModel.SaveDocument(document);
            if (saveResult)
            {
                needsToSave = false;
            }
        }

        /// <summary>
        /// The query is cleared after the lookup, so text typed or injected by the scan does not
        /// stay in the search box.
        /// </summary>
        public async void HandleBarcodeScanned(string barcode)
        {
            var barcodeReply = await itemModel.ItemGetByBarcode(barcode, true);
            searchView.SetQuery(string.Empty, false);

            HandleBarcodeScanned(barcodeReply);
        }

        /// <summary>
        /// An unknown or missing item gives feedback and nothing else. After a 200 ms pause, the
        /// device vibrates for two tones plus the gap between them while the error tone plays
        /// twice, separated by its delay. A found item goes on with the barcode's quantity, which
        /// is 0 when the barcode carries none.
        /// </summary>
        public async void HandleBarcodeScanned(BarcodeLookupResult barcodeLookupResult)
        {
            if (barcodeLookupResult?.Item == null || barcodeLookupResult.Item is UnknownInventoryItem)
            {
                await Task.Delay(200);

                var toneGenerator = new ErrorToneGenerator();

                var vibrator = (Vibrator)Context.GetSystemService(Context.VibratorService);
                vibrator.Vibrate(toneGenerator.Duration * 2 + toneGenerator.Delay);
                await toneGenerator.PlaySoundAsync();
                await Task.Delay(toneGenerator.Delay);
                await toneGenerator.PlaySoundAsync();
                return;
            }
            else
            {
                ProcessItemVariant(barcodeLookupResult.Item, DocumentLineInputMethod.Barcode, barcodeLookupResult.Qty);
            }
        }
        
        /// <summary>
        /// goBack runs when there is nothing unsaved, when the user declines saving, or after a
        /// successful save. Choosing cancel, or a save that fails, keeps the user on the screen.
        /// </summary>
        public async void GoBack(Action goBack)
        {
            if (document != null && !(document is UnknownDocument) && needsToSave)
            {
                InventoryDialog dialog = new InventoryDialog(Activity);
                dialog.SetMessage(Resource.String.document_save)
                    .SetPositiveButton(Resource.String.yes)
                    .SetNegativeButton(Resource.String.no)
                    .SetNeutralButton(Resource.String.cancel);

                var result = await dialog.Show();
                if (result == InventoryDialog.PosDialogResult.Positive)
                {
                    var saveResult = await documentModel.SaveDocument(document);
                    if (saveResult)
                    {
                        goBack();
                    }
                }
                else if (result == InventoryDialog.PosDialogResult.Negative)
                {
                    goBack();
                }
            }
            else
            {
                goBack();
            }
        }

        /// <summary>
        /// Only the finish action is handled; this is how failed document loads close the activity.
        /// </summary>
        public void BroadcastReceived(Intent intent)
        {
            switch (intent.Action)
            {
                case Utils.Utils.BroadcastUtils.FinishActivityAction:
                    Activity.Finish();
                    break;
            }
        }
    }
}
