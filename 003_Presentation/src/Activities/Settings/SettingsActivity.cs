/*
 * Shows SettingsFragment as the screen's content.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.Settings
{
    [Activity(Label = "Settings", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SettingsActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // On recreation the fragment manager restores the fragment itself, so it is added only
            // on a fresh start.
            if (bundle == null)
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, SettingsFragment.NewInstance());
                transaction.Commit();
            }
        }
    }
}
