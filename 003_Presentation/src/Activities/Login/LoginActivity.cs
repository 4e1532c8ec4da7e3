/*
 * Launcher activity that hosts the login fragment and turns replication requests, delivered as new
 * intents, into calls on that fragment. On first creation it registers crash and metrics reporting
 * and sets verbose logging. It then adds the fragment under a tag, with the launch intent's extras
 * as its arguments. When the activity receives a new intent, it finds the fragment by that tag.
 * The first boolean extra that is present and true then picks item or customer/vendor replication,
 * either full or update.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using HockeyApp.Android.Metrics;
using ReplicationType = MelriVik.Omni.Inventory.Infrastructure.Replication.Main.ReplicationType;
using Presentation.Activities.Base;

namespace Presentation.Activities.Login
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity.
    /// </summary>
    [Activity(MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LoginActivity : InventoryActivity
    {
        const string LoginFragmentTag = "LoginFragmentTag";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            HockeyApp.Android.CrashManager.Register(this);
            MetricsManager.Register(Application);
            HockeyApp.Android.Utils.HockeyLog.LogLevel = (int)Android.Util.LogPriority.Verbose;
            // Runs only on a fresh start; after recreation the fragment manager restores the
            // existing fragment.
            if(bundle == null)
            {
                var fragment = LoginFragment.NewInstance();
                fragment.Arguments = Intent.Extras;
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment, LoginFragmentTag);
                transaction.Commit();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // The tag set in OnCreate locates the fragment. Without the fragment, or without
            // extras, nothing happens.
            var fragment = FragmentManager.FindFragmentByTag<LoginFragment>(LoginFragmentTag);
            if (fragment != null && intent != null && intent.Extras != null)
            {
                // The flags are checked in order, so only the first matching one runs; a flag that
                // is present but false falls through to the next check.
                if (intent.Extras.ContainsKey("FullReplication") && intent.Extras.GetBoolean("FullReplication"))
                {
                    await fragment.ReplicateAsync(ReplicationType.Item, true);
                }
                else if (intent.Extras.ContainsKey("UpdateReplication") && intent.Extras.GetBoolean("UpdateReplication"))
                {
                    await fragment.ReplicateAsync(ReplicationType.Item, false);
                }
                else if (intent.Extras.ContainsKey("CustomerVendorFullReplication") && intent.Extras.GetBoolean("CustomerVendorFullReplication"))
                {
                    await fragment.ReplicateAsync(ReplicationType.CustomerVendor, true);
                }
                else if (intent.Extras.ContainsKey("CustomerVendorUpdateReplication") && intent.Extras.GetBoolean("CustomerVendorUpdateReplication"))
                {
                    await fragment.ReplicateAsync(ReplicationType.CustomerVendor, false);
                }
            }
        }
    }
}
