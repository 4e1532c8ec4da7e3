/*
 * Hosts LocationDocumentFragment in the base activity's content container and passes the launching
 * intent's extras to it as arguments. Pressing the toolbar's up button ends the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.LocationDocument
{
    /// <summary>
    /// Chooses documents by transfer location: hosts LocationDocumentFragment with this screen's
    /// extras. Up leaves it like back.
    /// </summary>
    [Activity(Label = "LocationDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LocationDocumentActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_mtrl_am_alpha);

            // Runs only on first creation. On a restore, the fragment manager brings back the
            // existing fragment, and replacing it would discard that fragment's state.
            if (bundle == null)
            {
                LocationDocumentFragment fragment = LocationDocumentFragment.NewInstance();
                fragment.Arguments = Intent.Extras;

                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Calls Finish instead of starting a parent, so up returns to whichever screen
                // opened this one.
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
