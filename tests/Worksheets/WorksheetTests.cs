/*
 * Drives a simulated device app with text commands (log in, tap a row, type, press a button, scan)
 * and checks the screen text each Send returns, as well as the records in the fake service's data
 * tables. Open, Scan and Count bundle the common command sequences. Each test reaches a journal
 * through menu rows, counts items, and may send the result. Belonging to the xUnit "Database"
 * collection keeps these tests from running in parallel with others in that collection.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Tests.Menu;
using Xunit;

namespace Tests.Worksheets
{
    /// <summary>
    /// Mask lists and counting journals on the device, started behind the licence check
    /// (AppOnDevice.LogIn). Staff 1001's menu: Counting (row 1) holds Stock counts (area masks;
    /// "shop floor" counts one at a time) and Worksheets (Dairy count, one line per item);
    /// Documents (row 3) holds Unsent worksheets (row 4). Items are scanned by keyboard wedge; each
    /// test leaves the journal at its end, which unsubscribes it from the hardware scanner that
    /// AppData holds for the whole process.
    /// </summary>
    [Collection("Database")]
    public class WorksheetTests
    {
        /// <summary>
        /// Logs in as 1001 and then taps the given rows in order. It returns the screen after the
        /// last tap, or null when no rows are given.
        /// </summary>
        static string Open(AppOnDevice app, params int[] rows)
        {
            app.LogIn("1001", "1001");
            string screen = null;
            foreach (int row in rows)
                screen = app.Send("row " + row);
            return screen;
        }

        /// <summary>
        /// A keyboard-wedge scan: the code and Enter typed into the journal's search box.
        /// </summary>
        static string Scan(string code)
        {
            // The escaped "\\n" places a backslash and an n in the command text, not a newline
            // character.
            return "type itemSearchView " + code + "\\n";
        }

        /// <summary>
        /// The input opens a line's quantity dialog, either by a scan or by tapping a search
        /// result. The method then types the quantity and confirms, returning the screen after OK.
        /// </summary>
        static string Count(AppOnDevice app, string input, string qty)
        {
            app.Send(input);
            app.Send("type journalLineQty " + qty);
            return app.Send("button OK");
        }

        [Fact]
        public void TwoItemsCountedAndSentAreHeldByTheServiceAndTheJournalIsEmptied()
        {
            using (var app = new AppOnDevice())
            {
                // Rows 1 then 2 open Counting and then Worksheets.
                Assert.Contains("1. Dairy count  Lines: 0", Open(app, 1, 2));
                app.Send("row 1");
                Count(app, Scan("7000000000035"), "4");
                // A text search followed by tapping the first result is the non-scan path to a
                // line, here Coffee beans.
                app.Send("type itemSearchView coffee");
                app.Send("enter itemSearchView");
                Count(app, "row 1", "2");
                // Rescanning an already counted item shows its total so far, and the new quantity
                // is added to it: 4 + 1 gives the 5 PCS asserted below.
                app.Send(Scan("7000000000035"));
                Assert.Contains("journalLineInfo: \"Counted so far: 4\"", app.Send("type journalLineQty 1"));
                string journal = app.Send("button OK");
                Assert.Contains("1. Milk 1 l  5 PCS", journal);
                Assert.Contains("2. Coffee beans 500 g  2 PCS", journal);

                // Sending the worksheet empties the journal on the device.
                journal = app.Send("menu OK");

                Assert.Contains("lineCount: \"Lines: 0\"", journal);
                // Single also proves that exactly one worksheet reached the service.
                JObject sent = (JObject)app.Service.Data.Table("Worksheets").Single();
                Assert.Equal("3", (string)sent["maskId"]);
                Assert.Equal("1001", (string)sent["staffId"]);
                // Lines arrive in the order they were first counted: Milk with 5, then Coffee
                // beans with 2.
                Assert.Equal(new[] { "I0002 5", "I0001 2" }, sent["lines"].Select(l => (string)l["ItemId"] + " " + (decimal)l["Qty"]).ToArray());
                Assert.Contains("1. Dairy count  Lines: 0", app.Send("up"));
            }
        }

        [Fact]
        public void AnUnsentWorksheetIsListedUntilSent()
        {
            using (var app = new AppOnDevice())
            {
                Open(app, 1, 2, 1);
                Count(app, Scan("7000000000035"), "4");
                // Three steps back return to the main menu, from which rows 3 and 4 open the
                // unsent worksheets.
                app.Send("up");
                app.Send("up");
                app.Send("up");
                app.Send("row 3");
                Assert.Contains("1. Dairy count  Lines: 1", app.Send("row 4"));
                Assert.Contains("1. Milk 1 l  4 PCS", app.Send("row 1"));

                // A worksheet the service refuses stays on the device.
                JToken dairy = app.Service.Data.Find("Masks", "SeqNumber", "3");
                // The removed token is kept so that it can be added back later and the same send
                // retried.
                dairy.Remove();
                Assert.Contains("-- Dialog", app.Send("menu OK"));
                Assert.Contains("1. Milk 1 l  4 PCS", app.Send("button OK"));
                Assert.Contains("1. Dairy count  Lines: 1", app.Send("up"));

                // With the mask restored, the retried send succeeds and the unsent list becomes
                // empty.
                app.Service.Data.Table("Masks").Add(dairy);
                app.Send("row 1");
                app.Send("menu OK");
                Assert.Contains("maskRecyclerView: list, 0 rows", app.Send("up"));
            }
        }

        [Fact]
        public void AOneAtATimeMaskAddsOnePerScan()
        {
            using (var app = new AppOnDevice())
            {
                Open(app, 1, 1, 2, 1);
                // Two scans of the same code open no quantity dialog and give two lines, each
                // holding one item.
                app.Send(Scan("7000000000011"));
                string journal = app.Send(Scan("7000000000011"));
                Assert.DoesNotContain("Dialog", journal);
                Assert.Contains("lineCount: \"Lines: 2\"", journal);
                Assert.Contains("itemCount: \"Items: 2\"", journal);
                app.Send("up");
            }
        }

        [Fact]
        public void AUnitChangeConfirmedWithoutAChoiceKeepsTheLine()
        {
            using (var app = new AppOnDevice())
            {
                // An item whose base unit is not among its units of measure, replicated as an update.
                app.Service.Data.Table("Items").Add(JObject.FromObject(new { Id = "I0006", Description = "Sugar", BaseUnitOfMeasure = "PCS", PurchUnitOfMeasure = "BAG" }));
                // One BAG holds 10 of the item's base unit.
                app.Service.Data.Table("ItemUnitOfMeasures").Add(JObject.FromObject(new { ItemId = "I0006", Code = "BAG", QtyPrUOM = 10 }));
                Open(app, 6, 1); // Tools, Update master data
                // Confirms the master-data update, so the device picks up the new item before
                // counting starts.
                app.Send("button Yes");
                Open(app, 1, 1, 1, 1);
                app.Send("type itemSearchView sugar");
                app.Send("enter itemSearchView");
                Count(app, "row 1", "3");
                app.Send("row 1 journalOverflow");
                app.Send("popup \"Change unit of measure\"");
                // Confirming without picking a unit leaves the line at 3 and logs no device error.
                Assert.Contains("1. Sugar  3", app.Send("button OK"));
                Assert.Empty(app.Device.Errors);
                app.Send("up");
            }
        }

        [Fact]
        public void AnAreaMaskKeepsEachAreasLinesApart()
        {
            using (var app = new AppOnDevice())
            {
                Assert.Contains("2. Shelf B  Lines: 0", Open(app, 1, 1, 1));
                app.Send("row 1");
                Count(app, Scan("7000000000011"), "3");
                app.Send("row 1 journalOverflow");
                app.Send("popup \"Change unit of measure\"");
                // Picking the first offered unit turns the 3 counted into 3 BOX.
                app.Send("item 1");
                Assert.Contains("1. Coffee beans 500 g  3 BOX", app.Send("button OK"));
                app.Send("up");
                // Shelf B starts empty, so lines counted under Shelf A do not appear there.
                Assert.Contains("list, 0 rows", app.Send("row 2"));
                Count(app, Scan("7000000000035"), "1");
                // A hardware scan while a line's dialog is open; its lookup runs on while the dialog waits.
                app.Send("row 1 journalOverflow");
                app.Send("popup \"Edit quantity\"");
                string screen = app.Send("scan 9999999999999");
                // Polls up to 100 times with 20 ms sleeps, about two seconds, until the background
                // lookup reports the unknown code.
                for (int i = 0; i < 100 && !screen.Contains("No item found"); i++)
                {
                    System.Threading.Thread.Sleep(20);
                    screen = app.Send("screen");
                }
                app.Send("button OK");
                // The "screen" command only re-reads the display, so the quantity goes into the
                // edit dialog that is still open. Milk changes from 1 to 2 PCS.
                Assert.Contains("1. Milk 1 l  2 PCS", Count(app, "screen", "2"));
                string areas = app.Send("up");
                Assert.Contains("1. Shelf A  Lines: 1", areas);
                Assert.Contains("2. Shelf B  Lines: 1", areas);
                app.Send("type areaSearchView shelf a");
                // Searching "shelf a" narrows the area list to a single row.
                Assert.Contains("list, 1 rows", app.Send("enter areaSearchView"));
                string shelfA = app.Send("row 1");
                Assert.Contains("1. Coffee beans 500 g  3 BOX", shelfA);
                Assert.DoesNotContain("Milk", shelfA);
                app.Send("up");
            }
        }
    }
}
