/*
 * Drives the app on a device through text commands and checks both what the screens show and what
 * the back-office service stored. Start logs staff 1001 in and replays setup commands in order.
 * Each later Send acts on whatever screen the earlier ones left, so changing one step shifts every
 * step after it. Tests search the text that Send returns with Assert.Contains, while EnteredQty
 * reads a line straight from the service's Documents table to show what a send or save delivered.
 * Each test disposes its app through using.
 */
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using Newtonsoft.Json.Linq;
using Presentation.Activities.Document;
using Tests.Menu;
using Xunit;

namespace Tests.Documents
{
    /// <summary>
    /// The document screens on the device, reached through the menu of staff 1001 (started behind
    /// the licence check, AppOnDevice.LogIn): Receive purchase orders, Pick transfer orders and
    /// Documents.
    /// </summary>
    [Collection("Database")]
    public class DocumentTests
    {
        /// <summary>
        /// Setup commands go through Send one at a time and their returned screens are dropped, so
        /// a wrong setup step only shows up in the first assertion after it.
        /// </summary>
        static AppOnDevice Start(params string[] lines)
        {
            var app = new AppOnDevice();
            app.LogIn("1001", "1001");
            foreach (string line in lines)
            {
                app.Send(line);
            }
            return app;
        }

        /// <summary>
        /// Indexes the stored document's Lines array by position, so 0 is the first line of the
        /// document as the service holds it, not as the device lists it.
        /// </summary>
        static JToken EnteredQty(AppOnDevice app, string documentId, int line)
        {
            return app.Service.Data.Find("Documents", "Id", documentId)["Lines"][line]["EnteredQty"];
        }

        [Fact]
        public void APurchaseOrderPickedFromTheServicesListIsScannedAndSent()
        {
            using (var app = Start("row 5", "row 1"))
            {
                // Opening the fifth menu row again shows the document list, with PO-1001 as its
                // first row.
                string list = app.Send("row 5");
                Assert.Contains("[SelectDocumentActivity]", list);
                Assert.Contains("1. PO-1001  Nordic Foods", list);
                app.Send("row 1");

                // One scan of this barcode counts one BOX on the coffee line, shown as 1 / 2. The
                // same 1 is read back later as that line's EnteredQty.
                Assert.Contains("1. Coffee beans 500 g  I0001  BOX  1 / 2", app.Send("scan 7000000000028"));
                app.Send("menu Send");
                // The stored quantities are checked only after the send is confirmed, so they show
                // what the send delivered: 1 on the scanned line and 0 on the second line, which
                // was never scanned.
                Assert.Contains("[SelectDocumentActivity]", app.Send("button Yes"));
                Assert.Equal(1m, (decimal)EnteredQty(app, "PO-1001", 0));
                Assert.Equal(0m, (decimal)EnteredQty(app, "PO-1001", 1));
            }
        }

        [Fact]
        public void ADocumentSavedOnTheDeviceIsUnsentKeepsReceivingInPurchaseUnitsAndSends()
        {
            // Setup receives PO-1001, scans the coffee barcode through the camera and saves it on
            // the device instead of sending. It then goes back up three screens before the next
            // rows lead to the saved, unsent document.
            using (var app = Start("row 5", "row 1", "row 5", "row 1", "tap barcodeScannerImageView", "camera 7000000000028", "menu Save", "up", "up", "up", "row 3"))
            {
                Assert.Contains("1. PO-1001  Nordic Foods", app.Send("row 3"));
                // Reopening the saved document still shows 1 / 2 on the coffee line, so saving
                // kept the scan.
                Assert.Contains("1. Coffee beans 500 g  I0001  BOX  1 / 2", app.Send("row 1"));
                app.Send("type svItemSearch Milk");
                app.Send("enter svItemSearch");
                app.Send("row 1");
                // Milk found by search and confirmed becomes a third line in BOX, the purchase
                // unit, with 1 entered and 0 as its second figure.
                Assert.Contains("3. Milk 1 l  I0002  BOX  1 / 0", app.Send("button Yes"));
                app.Send("menu Save");
                app.Send("back");

                // Send all leaves the device's list empty. The stored document then holds both the
                // earlier scan and the added milk line, whose unit stays BOX.
                Assert.Contains("No documents found.", app.Send("menu Send all"));
                Assert.Equal(1m, (decimal)EnteredQty(app, "PO-1001", 0));
                Assert.Equal("BOX", (string)app.Service.Data.Find("Documents", "Id", "PO-1001")["Lines"][2]["UnitOfMeasure"]);
            }
        }

        [Fact]
        public void ANegativeQuantityEditIsRefusedAndLeavesTheLine()
        {
            // The edit is reached through the first line's overflow menu, and setup stops with the
            // quantity field open.
            using (var app = Start("row 5", "row 1", "row 5", "row 1", "scan 7000000000028", "row 1 lineOverflow", "popup Edit"))
            {
                app.Send("type documentLineQty -1");
                string screen = app.Send("button OK");
                // The refused edit shows a toast, and the line still reads 1 / 2, as it did after
                // the single scan.
                Assert.Contains("Toast: Invalid quantity", screen);
                Assert.Contains("1. Coffee beans 500 g  I0001  BOX  1 / 2", screen);
            }
        }

        [Fact]
        public void EachDocumentsQuantityMethodSetsWhatAScanAdds()
        {
            // The first document opened here asks for a quantity after a scan, while the document
            // opened from the third row adds 5 on one scan without asking.
            using (var app = Start("row 5", "row 1", "row 5", "row 2"))
            {
                app.Send("scan 7000000000035");
                // After Yes this document shows the quantity field, and the typed 3 becomes the
                // entered figure of the new milk line in PCS.
                Assert.Contains("documentLineQty: field", app.Send("button Yes"));
                app.Send("type documentLineQty 3");
                Assert.Contains("3. Milk 1 l  I0002  PCS  3 / 0", app.Send("button OK"));
                // Leaving through up and No, then choosing the third row of the list, reaches the
                // other document.
                app.Send("up");
                app.Send("button No");
                app.Send("row 5");
                app.Send("row 3");
                // One scan of the T-shirt variant barcode enters 5 at once, against 10 as the
                // second figure.
                Assert.Contains("1. T-shirt  I0004 / 001  PCS  5 / 10", app.Send("scan 7000000000042"));
            }
        }

        [Fact]
        public void AnUnknownBarcodeShowsItsMessageAndAddsNothing()
        {
            using (var app = Start("row 5", "row 1", "row 5", "row 1"))
            {
                // A barcode with no item opens a dialog. After OK the list still has the
                // document's two lines, so nothing was added.
                string screen = app.Send("scan 9999999999999");
                Assert.Contains("Dialog: No item found for the barcode", screen);
                Assert.Contains("rvDocumentLines: list, 2 rows", app.Send("button OK"));
            }
        }

        [Fact]
        public void AnItemDocumentListsTheDocumentsHoldingTheItem()
        {
            // Scanning the coffee barcode picks the item, and submitting lists the one document
            // that holds it, PO-1001.
            using (var app = Start("row 5", "row 1", "row 9"))
            {
                Assert.Contains("1. Coffee beans 500 g  I0001", app.Send("scan 7000000000011"));
                string list = app.Send("tap buttonSubmit");
                Assert.Contains("list, 1 rows", list);
                Assert.Contains("1. PO-1001", list);
            }
        }

        [Fact]
        public void ALocationDocumentListsTheTransferOrdersOfThatLocation()
        {
            using (var app = Start("row 4", "row 2"))
            {
                // Create local opens the screen of the document family's party.
                Assert.Contains("[CustomerDocumentActivity]", app.Send("row 3"));
                app.Send("back");
                // Going up and choosing the first row reaches the other document family, whose
                // create-local entry opens the location screen instead.
                app.Send("up");
                app.Send("row 1");
                Assert.Contains("[LocationDocumentActivity]", app.Send("row 3"));
                app.Send("back");
                // This row lists the locations, with W2 second. Choosing it lists TO-1001 and
                // nothing else.
                Assert.Contains("2. Main Street shop floor  W2", app.Send("row 11"));
                string list = app.Send("row 2");
                Assert.Contains("list, 1 rows", list);
                Assert.Contains("1. TO-1001  Main Street shop floor", list);
            }
        }

        [Fact]
        public void ATransferOrderReceivedFromTheActiveListAddsAnItemInItsBaseUnit()
        {
            using (var app = Start("row 5", "row 3", "row 3", "row 1", "row 1", "type svItemSearch coffee", "enter svItemSearch", "row 1"))
            {
                // Received this way, coffee is added in PCS, its base unit, whereas the purchase
                // order in the save test adds it in BOX.
                Assert.Contains("2. Coffee beans 500 g  I0001  PCS  1 / 0", app.Send("button Yes"));
            }
        }

        [Fact]
        public void ABlindRecountFiltersTheEnteredAndTheRemainingLines()
        {
            using (var app = Start())
            {
                // No menu entry opens a blind recount: the test opens it as the entries open documents.
                app.Device.App.Post(() =>
                {
                    var intent = new Intent();
                    intent.SetClass(app.Device.App.TopActivity, typeof(DocumentActivity));
                    intent.PutExtra("DocumentId", "PO-1001");
                    intent.PutExtra("InputType", (int)DocumentInputType.BlindRecount);
                    intent.PutExtra("LocationCode", "W1");
                    intent.PutExtra("IsReceivePO", true);
                    app.Device.App.TopActivity.StartActivity(intent);
                });
                app.Send("screen");
                // One scan of coffee makes the Items total read 1.0.
                Assert.Contains("Items: 1.0 (3.0)", app.Send("scan 7000000000028"));

                // Entered keeps only the scanned coffee line and Remaining only the unscanned tea
                // line, one row each.
                string entered = app.Send("spinner spnDocumentFilter Entered");
                Assert.Contains("list, 1 rows", entered);
                Assert.Contains("1. Coffee beans 500 g  I0001  BOX  1", entered);
                string remaining = app.Send("spinner spnDocumentFilter Remaining");
                Assert.Contains("list, 1 rows", remaining);
                Assert.Contains("1. Tea 20 bags  I0005  BOX  0", remaining);
            }
        }
    }
}
