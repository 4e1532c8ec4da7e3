/*
 * Fills four text lines once, in OnCreate, from the shared AppData.Terminal and the device id.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using Presentation.Activities.Base;
using Presentation.Utils;
using Presentation.Utils.Utils;

namespace Presentation.Activities.Utility
{
    /// <summary>
    /// Who is signed in where: the staff member, the store, the terminal and the device id.
    /// </summary>
    [Activity(Label = "WhoAmI", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class WhoAmIActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");

            View view = LayoutInflater.Inflate(Resource.Layout.WhoAmI, FindViewById<ViewGroup>(ContentId), true);
            // The terminal is read as it is now. StoreSelectionActivity replaces it and copies
            // Staff across, so the staff line stays the same after a store change.
            Terminal terminal = AppData.Terminal;
            // Each line uses a format string from resources; the staff line passes the id, first
            // name and last name as arguments 0, 1 and 2.
            view.FindViewById<TextView>(Resource.Id.whoamiStaff).Text = string.Format(GetString(Resource.String.whoami_staff), terminal.Staff.Id, terminal.Staff.FirstName, terminal.Staff.LastName);
            view.FindViewById<TextView>(Resource.Id.whoamiStore).Text = string.Format(GetString(Resource.String.whoami_store), terminal.Store.Id, terminal.Store.Description);
            view.FindViewById<TextView>(Resource.Id.whoamiTerminal).Text = string.Format(GetString(Resource.String.whoami_terminal), terminal.Id, terminal.Description);
            // The device id comes from DeviceUtils through this activity's ContentResolver.
            view.FindViewById<TextView>(Resource.Id.whoamiDevice).Text = string.Format(GetString(Resource.String.whoami_device), DeviceUtils.GetDeviceId(ContentResolver));
        }
    }
}
