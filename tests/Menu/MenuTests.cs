/*
 * Checks login and menu navigation after AppOnDevice has replicated the service's data, driving
 * the app with typed commands and reading the rendered screen text back. One test adds a staff
 * member on the service and replicates again from the Tools menu. Another installs the POS
 * assembly so that logout has an app to hand over to.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Menu
{
    /// <summary>
    /// Login and the main menu on the device, started behind the licence check (AppOnDevice.LogIn).
    /// </summary>
    [Collection("Database")]
    public class MenuTests
    {
        [Fact]
        public void LoginOpensTheMenuOnlyForActiveStaffWithTheRightPassword()
        {
            using (var app = new AppOnDevice())
            {
                // Each pair must be refused with the same dialog, whichever part is wrong.
                foreach (string[] wrong in new[] { new[] { "1001", "wrong" }, new[] { "4711", "1001" }, new[] { "9002", "9002" } })
                {
                    string screen = app.LogIn(wrong[0], wrong[1]);
                    Assert.Contains("[LoginActivity]", screen);
                    Assert.Contains("Dialog: Unknown user or wrong password", screen);
                    // After a failure the fields keep what was typed, and the password shows one
                    // asterisk per character, so wrong shows as five.
                    Assert.Contains("username: field \"" + wrong[0] + "\"", screen);
                    Assert.Contains("password: field \"" + new string('*', wrong[1].Length) + "\"", screen);
                    // OK closes the dialog before the next pair is typed in.
                    app.Send("button OK");
                }

                // Staff 1001 gets the main menu, whose sixth row is Tools.
                string menu = app.LogIn("1001", "1001");
                Assert.Contains("== < Main menu ==  [MenuActivity]", menu);
                Assert.Contains("6. Tools", menu);
            }
        }

        [Fact]
        public void TheMenuDrillsDownAndBackAndLeavesAtItsRoot()
        {
            using (var app = new AppOnDevice())
            {
                // Staff 1002 lands on the Shop menu, a different root menu from the one staff 1001
                // gets.
                app.LogIn("1002", "secret");
                string counting = app.Send("row 1");
                Assert.Contains("== < Counting ==  [MenuActivity]", counting);
                Assert.Contains("1. Stock counts", counting);
                // Both up and back return one level from a submenu; back at the root leaves the
                // menu for the login screen.
                Assert.Contains("== < Shop menu ==", app.Send("up"));
                Assert.Contains("== < Lookups ==", app.Send("row 2"));
                Assert.Contains("== < Shop menu ==", app.Send("back"));
                Assert.Contains("[LoginActivity]", app.Send("back"));
            }
        }

        [Fact]
        public void MasterDataUpdateReplicatesOnTheLoginScreenWithoutClearingTheDatabase()
        {
            using (var app = new AppOnDevice())
            {
                // A document saved on the device before the update; the final count shows it
                // survives the update.
                app.Execute("insert into DocumentHeaderTable (DocumentId) values (@value)", "SAVED-ON-DEVICE");
                // The new staff member exists only on the service, so logging in as 9500 works
                // only if the update replicated the staff table.
                app.Service.Data.Table("Staff").Add(JObject.FromObject(new { Id = "9500", Password = "new", InventoryActive = true, InventoryMainMenuId = "SHOP", StoreId = "S0001" }));
                app.LogIn("1001", "1001");
                app.Send("row 6");
                Assert.Contains("Dialog: Replicate the data now?", app.Send("row 1"));
                // After Yes the app returns to the login screen, where the replication runs.
                Assert.Contains("[LoginActivity]", app.Send("button Yes"));

                Assert.Contains("== < Shop menu ==  [MenuActivity]", app.LogIn("9500", "new"));
                // Scalar hands back the count(*) value as a long, hence 1L.
                Assert.Equal(1L, app.Scalar("select count(*) from DocumentHeaderTable where DocumentId = @value", "SAVED-ON-DEVICE"));
            }
        }

        [Fact]
        public void LogoutHandsTheStaffMemberToThePosApp()
        {
            // Passing the POS assembly installs it on the device, which gives logout an activity
            // to start.
            using (var app = new AppOnDevice("S0001", AppOnDevice.PosApp))
            {
                app.LogIn("1001", "1001");
                // The POS screen shows the extras it received: the login flag, and the staff id
                // and password used at login.
                string pos = app.Send("menu \"Log out\"");
                Assert.Contains("[PosActivity]", pos);
                Assert.Contains("DoLogin=True", pos);
                Assert.Contains("StaffId=1001", pos);
                Assert.Contains("Password=1001", pos);
            }
        }
    }
}
