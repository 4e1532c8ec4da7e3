/*
 * Hosts the lookup detail fragment, passing its launch extras through as the fragment's arguments,
 * and shows an up button with a barcode icon. Pressing up starts MenuActivity with ClearTop and
 * SingleTop. This brings an existing menu instance forward and closes the activities above it,
 * instead of creating a new menu.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Menu;
using Presentation.Activities.Base;

namespace Presentation.Activities.LookupDetailScreen
{
    [Activity(Label = "LookupDetail", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LookupDetailActivity : InventoryContextMenuActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.IconBarcodeSmall);

            // The fragment is added only on first creation; after recreation the restored fragment
            // is kept.
            if (bundle == null)
            {
                var fragment = LookupDetailFragment.NewInstance();
                fragment.Arguments = Intent.Extras;
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();

            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the up button set in OnCreate; other items go to the base handler.
                case Android.Resource.Id.Home:
                    {
                        Intent newIntent = new Intent();
                        newIntent.SetClass(this, typeof(MenuActivity));
                        newIntent.AddFlags(ActivityFlags.ClearTop);
                        newIntent.AddFlags(ActivityFlags.SingleTop);
                        StartActivity(newIntent);
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

	}
}
