using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.Journal
{
    /// <summary>
    /// The journal (worksheet) of one mask, opened from the mask lists with "MaskId", "AreaId" and
    /// "Caption"; it hosts JournalFragment with those extras. Up returns to the list.
    /// </summary>
    [Activity(Label = "Journal", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class JournalActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back);

            if (bundle == null)
            {
                JournalFragment fragment = JournalFragment.NewInstance();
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
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
