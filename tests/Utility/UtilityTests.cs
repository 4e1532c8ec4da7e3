/*
 * Drives the app through its Tools menu after logging in, sending row and back commands and
 * checking the screen text each command returns. Expected counts are read from app.Service.Data,
 * so the assertions follow whatever the service's tables hold. The class joins the "Database"
 * collection, so it never runs at the same time as the SQLite tests in that collection.
 */
using Newtonsoft.Json.Linq;
using Tests.Menu;
using Xunit;

namespace Tests.Utility
{
    /// <summary>
    /// The menu's Tools on the device, after logging in behind the licence check (AppOnDevice.LogIn).
    /// </summary>
    [Collection("Database")]
    public class UtilityTests
    {
        [Fact]
        public void DataRetrievalListsEachReplicatedTableWithItsCounts()
        {
            using (var app = new AppOnDevice())
            {
                app.LogIn("1001", "1001");
                // Each test sends row 6 after logging in, and the next row command picks an entry
                // on the screen that opens.
                app.Send("row 6");
                string screen = app.Send("row 7");

                Assert.Contains("== Data retrieval ==  [DataRetrievalActivity]", screen);
                int items = app.Service.Data.Table("Items").Count;
                // Each sync line shows the table's row count twice, as "N of N", so items and
                // customers are expected to be fully retrieved.
                Assert.Contains(". ItemRepl  " + items + " of " + items + ", ", screen);
                int customers = app.Service.Data.Table("Customers").Count;
                Assert.Contains(". Customer  " + customers + " of " + customers + ", ", screen);
                Assert.Contains(". Stores  2 of 2, ", screen);
            }
        }

        [Fact]
        public void AfterAStoreChangeTheDocumentsScreenAsksForTheNewStoresDocuments()
        {
            using (var app = new AppOnDevice())
            {
                // Copies an existing document, changes its id and its location to W1, and adds it
                // to the service data before logging in. The documents screen can then offer it
                // once the store changes.
                var document = (JObject)app.Service.Data.Find("Documents", "Id", "PO-2001").DeepClone();
                document["Id"] = "PO-2099";
                document["LocationCode"] = "W1";
                app.Service.Data.Table("Documents").Add(document);
                app.LogIn("1001", "1001");
                app.Send("row 6");
                // The store list offers a second store, and choosing an entry leads back to the
                // Tools screen.
                Assert.Contains("2. S0002  Harbour Store", app.Send("row 5"));
                Assert.Contains("== < Tools ==", app.Send("row 2"));
                app.Send("back");
                app.Send("row 5");
                app.Send("row 1");

                string documents = app.Send("row 5");
                Assert.Contains("[SelectDocumentActivity]", documents);
                // After the store change, the documents screen lists the added document and no
                // longer lists PO-1001.
                Assert.Contains(". PO-2099", documents);
                Assert.DoesNotContain("PO-1001", documents);
            }
        }

        [Fact]
        public void WhoAmIShowsTheStaffMemberStoreTerminalAndDevice()
        {
            using (var app = new AppOnDevice())
            {
                app.LogIn("1001", "1001");
                app.Send("row 6");

                string whoAmI = app.Send("row 6");
                Assert.Contains("whoamiStaff: \"Staff: 1001 Anna Berg\"", whoAmI);
                Assert.Contains("whoamiStore: \"Store: S0001 Main Street Store\"", whoAmI);
                Assert.Contains("whoamiTerminal: \"Terminal: T0001 Main Street handheld 1\"", whoAmI);
                // The device line is expected to hold an id of sixteen lowercase hexadecimal
                // characters.
                Assert.Matches("whoamiDevice: \"Device: [0-9a-f]{16}\"", whoAmI);
            }
        }
    }
}
