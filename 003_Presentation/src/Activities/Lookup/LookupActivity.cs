/*
 * Base of the lookup screens. Subclasses only supply the search fragment through NewFragment. On
 * first creation it goes into the content container, with the launching extras as its arguments.
 * Up brings back the menu activity already in the task.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Activities.Menu;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// A lookup opened from the menu: the launching intent's extras become its fragment's
    /// arguments, and up goes back to the existing menu activity, as in CustomerLookupActivity.
    /// </summary>
    public abstract class LookupActivity : InventoryActivity
    {
        protected abstract LookupSearchFragment NewFragment();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back);

            // Skipped on a restore, where the fragment manager keeps the fragment it already had.
            if (bundle == null)
            {
                LookupSearchFragment rootFragment = NewFragment();
                rootFragment.Arguments = Intent.Extras;
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, rootFragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                var intent = new Intent();
                intent.SetClass(this, typeof(MenuActivity));
                // ClearTop with SingleTop closes this lookup and everything above the menu. The
                // intent goes to the existing menu instance instead of creating a new one.
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(intent);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
