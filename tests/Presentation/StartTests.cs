using System;
using System.IO;
using Device;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;
using Mono.Data.Sqlite;
using Presentation.Activities.Login;
using Presentation.Utils;
using Xunit;

namespace Tests.Presentation
{
    /// <summary>
    /// The app as the device starts it (its launcher activity), on a device with no data yet.
    /// </summary>
    [Collection("Database")]
    public class StartTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "first-launch-" + Guid.NewGuid().ToString("N"));
        readonly DeviceSession device;

        public StartTests()
        {
            // The process-wide state a device starts without: this process may have run the app before.
            SqlMobileHelper.DatabaseFilePath = Path.Combine(folder, "MelriVikInventory.db3");
            AppData.Terminal = null;
            AppData.InitialReplicationDone = false;
            device = DeviceSession.Start(typeof(LoginActivity).Assembly, folder, AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            device.Dispose();
            SqliteConnection.ClearAllPools();
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
                // The stopped app may still be closing a file in it; the temp folder can stay.
            }
        }

        [Fact]
        public void FirstLaunchOpensSettingsAndBackShowsTheLoginScreen()
        {
            Assert.Contains("[SettingsActivity]", device.Screen);

            string screen = device.Send("back");

            Assert.Contains("[LoginActivity]", screen);
            Assert.Contains("username: field", screen);
            Assert.Contains("password: field", screen);
            Assert.Contains("login_button: [Log in]", screen);
            Assert.Contains("lastupdated:", screen);
            Assert.Contains("Menu: Replicate | Settings | Error log", screen);
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void SavedSettingsAreReadBackWithTheirTypes()
        {
            device.Send("type settingsStoreId S0001");
            device.Send("type settingsTimeout 30");
            device.Send("type settingsBatchSize many");
            Assert.Contains("[LoginActivity]", device.Send("tap settingsSave"));

            device.Send("back");
            string settings = device.Send("menu Settings");

            Assert.Contains("settingsStoreId: field \"S0001\"", settings);
            Assert.Contains("settingsTimeout: field \"30\"", settings);
            // A batch size that is not a number is not saved: the login screen goes on reading 0.
            Assert.Contains("settingsBatchSize: field \"0\"", settings);
            Assert.Equal(30, PreferenceUtils.GetInt(device.App.TopActivity, "Timeout", 0));
            Assert.Empty(device.Errors);
        }
    }
}
