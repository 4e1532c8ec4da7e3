/*
 * Drives the app through AppOnDevice, whose constructor already enters the settings and answers
 * the replication prompt. The tests then check what the login screen leaves behind: rows that
 * reached the SQLite file, the licence refusal, and how service failures show up in dialogs, in
 * the error log and in the exported files. Count reads the database file directly, so the
 * assertions do not go through the app's own repositories.
 */
using System.Text.RegularExpressions;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;
using Mono.Data.Sqlite;
using Tests.Menu;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// The login screen's jobs on the device as it starts the app: settings typed in, then the
    /// replication prompt answered Yes (AppOnDevice), against the replacement service.
    /// </summary>
    [Collection("Database")]
    public class LoginTests
    {
        /// <summary>
        /// Opens its own connection for each query; SQLite returns count(*) as a 64-bit integer,
        /// hence the cast to long rather than int.
        /// </summary>
        static long Count(string sql)
        {
            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqliteCommand(sql, conn))
                {
                    return (long)cmd.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void PromptYesFillsTheDatabaseAndShowsTheLastUpdate()
        {
            using (var app = new AppOnDevice())
            {
                // The pattern needs a digit right after the label, so an empty last-updated text
                // would fail.
                Assert.Matches("lastupdated: \"Last updated: \\d", app.Device.Screen);
                // Compares the rows the service holds with the rows written locally, so a dropped
                // or duplicated page changes the count.
                Assert.Equal(app.Service.Data.Table("Items").Count, Count("select count(*) from ItemTable"));
                Assert.Equal(app.Service.Data.Table("Barcodes").Count, Count("select count(*) from BarcodeTable"));
                // The run ends on the Finished row, where the progress dialog stops.
                Assert.Equal(1, Count("select count(*) from DataSyncTable where Code = 'Finished' and LastRowUpdated = 1"));
                Assert.Empty(app.Device.Errors);
            }
        }

        [Fact]
        public void RefusedLicenceDisablesLogin()
        {
            using (var app = new AppOnDevice())
            {
                string screen = app.Device.Screen;
                Assert.Contains("login_button: [Log in] (disabled)", screen);
                Assert.Contains("licence: \"No valid licence for this device\"", screen);
                // The service records the terminal that asked for a licence, T0001 from the
                // settings, in its Registrations table.
                Assert.Contains("\"T0001\"", app.Service.Data.Table("Registrations").ToString());

                // The Done key on the password field does not get round the disabled button.
                app.Send("type username 1001");
                app.Send("type password 1001");
                // Enter on the password field is the keyboard's Done action; the screen must stay
                // on LoginActivity with no dialog opened.
                screen = app.Send("enter password");
                Assert.Contains("[LoginActivity]", screen);
                Assert.DoesNotContain("-- Dialog", screen);
            }
        }

        [Fact]
        public void UnknownStoreShowsItsDialogAndTheErrorLogListsIt()
        {
            // S9999 is typed in as the store id before the first replication, so the failure
            // arises in that run.
            using (var app = new AppOnDevice("S9999"))
            {
                Assert.Contains("-- Dialog: The store or terminal id was not accepted by the service", app.Device.Screen);
                app.Send("button OK");

                // The log list numbers its entries from 1. Row 1 opens the details, which include
                // the exception's stack trace naming the store replication class.
                Assert.Matches("1\\. .*Unknown store S9999", app.Send("menu Error log"));
                string shown = app.Send("row 1");
                Assert.Contains("Unknown store S9999", shown);
                Assert.Contains("at MelriVik.Omni.Inventory.Infrastructure.Replication.StoreReplication", shown);
            }
        }

        [Fact]
        public void StoppedServiceIsLoggedAndTheLogAndDatabaseAreExported()
        {
            using (var app = new AppOnDevice())
            {
                // Stopping the service after the first replication makes the next menu replication
                // fail to reach it.
                app.Service.Dispose();
                Assert.Contains("-- Dialog: An error occurred", app.Send("menu Replicate"));
                app.Send("button OK");
                // Newest first: the screen's entry comes after the replication's own.
                Assert.Matches("1\\. .*CanNotLocateFirstStoreID", app.Send("menu Error log"));

                string sent = app.Send("menu Export");
                Assert.Matches("Sent: .*CHOOSER.*SEND.*android_logs\\.txt", sent);
                string file = Regex.Match(sent, "file://(\\S+android_logs\\.txt)").Groups[1].Value;
                Assert.Contains("CanNotLocateFirstStoreID", System.IO.File.ReadAllText(file));

                sent = app.Send("menu Export database");
                // The copy's length must equal the live database file's, which shows the export
                // copied the whole file.
                string copy = Regex.Match(sent, "file://(\\S+MelriVikInventory\\.db3)").Groups[1].Value;
                Assert.Equal(new System.IO.FileInfo(SqlMobileHelper.DatabaseFilePath).Length, new System.IO.FileInfo(copy).Length);
            }
        }
    }
}
