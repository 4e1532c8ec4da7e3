/*
 * Hosts CustomerLookupFragment, handing it the launching intent's extras as arguments, and returns
 * to the menu when the up arrow is tapped.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Activities.Menu;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// Rotation and size changes are handled without recreating the activity.
    /// </summary>
    [Activity(Label = "CustomerLookup", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class CustomerLookupActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back);

            // Only on first creation; on recreation the fragment manager restores the existing
            // fragment, so replacing it again is skipped.
            if (bundle == null)
            {
                CustomerLookupFragment rootFragment = CustomerLookupFragment.NewInstance();
                rootFragment.Arguments = Intent.Extras;
                FragmentTransaction transaction = FragmentManager.BeginTransaction();

                transaction.Replace(ContentId, rootFragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            switch (itemId)
            {
                // ClearTop and SingleTop bring the existing MenuActivity forward and drop the
                // activities above it instead of starting a new menu.
                case Android.Resource.Id.Home:
                    var intent = new Intent();
                    intent.SetClass(this, typeof(MenuActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.SingleTop);
                    StartActivity(intent);
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
