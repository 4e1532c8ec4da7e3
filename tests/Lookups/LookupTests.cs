/*
 * Logs in through AppOnDevice.LogIn and walks the lookup screens by row, search text and menu.
 * Each card's fields are checked against the data the service replicated. The customer test also
 * edits the service's data partway through: a card is then fetched from the service, while the
 * list still comes from the device.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Tests.Menu;
using Xunit;

namespace Tests.Lookups
{
    /// <summary>
    /// The menu's lookups on the device, started behind the licence check (AppOnDevice.LogIn): each
    /// opens the card of the entity its action names, and back leads to its search.
    /// </summary>
    [Collection("Database")]
    public class LookupTests
    {
        [Fact]
        public void AnItemLookedUpByBarcodeOrTextShowsItsCardAndItsDocumentActions()
        {
            using (var app = new AppOnDevice())
            {
                app.LogIn("1001", "1001");
                app.Send("row 2");
                Assert.Contains("2. Description  Coffee beans 500 g", app.Send("row 1"));
                // Back from a card returns to the item search, not to the menu.
                Assert.Contains("[ItemLookupActivity]", app.Send("back"));

                // The keyboard-wedge scanner (the hardware one's receiver is process-wide, in AppData).
                string card = app.Send("type searchView 7000000000042\\n");
                // The scanned barcode belongs to a variant, so the card lists the variant and its
                // stock per location.
                Assert.Contains("3. Variant  001 RED M", card);
                Assert.Contains("Stock W1  5", card);
                app.Send("back");
                // An unknown barcode opens a dialog instead of a card, and OK must dismiss it
                // before the next search.
                Assert.Contains("Dialog: No item found for the barcode", app.Send("type searchView 7999999999999\\n"));
                app.Send("button OK");

                app.Send("type searchView shirt");
                // Typing alone only fills the field; the enter command runs the search, which
                // matches on description.
                Assert.Contains("1. T-shirt  I0004", app.Send("enter searchView"));
                // The T-shirt has variants, so its row opens the variant list rather than a card.
                Assert.Contains("[VariantActivity]", app.Send("row 1"));
                Assert.Contains("3. Variant  004 BLUE L", app.Send("row 4"));

                // The Item actions menu lists document types; picking item 4 opens the document
                // list for sales orders by item.
                Assert.Contains("4. ( ) Sales order by item, list", app.Send("menu \"Item actions\""));
                Assert.Contains("== < Sales order by item, list ==  [SelectDocumentActivity]", app.Send("item 4"));
            }
        }

        [Fact]
        public void CustomerAndVendorLookupsShowTheirCardsAndAnUnknownIdTheServicesMessage()
        {
            using (var app = new AppOnDevice())
            {
                app.LogIn("1001", "1001");
                app.Send("row 2");
                Assert.Contains("2. Name  Fjord Cafe", app.Send("row 2"));
                Assert.Contains("2. C0002  North Hotel", app.Send("back"));
                Assert.Contains("4. City  Tromso", app.Send("row 2"));
                app.Send("back");

                // A customer deleted at the back office after the last replication.
                JArray customers = app.Service.Data.Table("Customers");
                // Removing C0003 from the service's data leaves it in the device's replicated
                // list. Row 3 still exists, but the card request gets the service's not-found
                // message.
                customers.Remove(customers.First(c => (string)c["Id"] == "C0003"));
                Assert.Contains("Customer C0003 not found", app.Send("row 3"));
                // OK returns to the customer lookup list rather than to the menu.
                Assert.Contains("[CustomerLookupActivity]", app.Send("button OK"));

                app.Send("back");
                Assert.Contains("2. Name  Nordic Foods", app.Send("row 3"));
                app.Send("back");
                app.Send("type searchView Dairy");
                // The vendor search matches on name, so Dairy finds V0003.
                Assert.Contains("1. V0003  Valley Dairy", app.Send("enter searchView"));
                Assert.Contains("2. Name  Valley Dairy", app.Send("row 1"));
            }
        }
    }
}
