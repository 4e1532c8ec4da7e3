/*
 * Hosts the item document screen. On first creation it places an ItemDocumentFragment into the
 * content area, with the launching intent's extras as its arguments. The up button returns
 * straight to the existing menu activity and clears the activities above it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Presentation.Activities.ItemDocument
{
    [Activity(Label = "ItemDocument",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
              )]
    public class ItemDocumentActivity : Base.InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_mtrl_am_alpha);

            // The fragment is created only without saved state; otherwise the fragment restored by
            // the FragmentManager is kept.
            if (bundle == null)
            {
                ItemDocumentFragment fragment = ItemDocumentFragment.NewInstance();
                fragment.Arguments = Intent.Extras;

                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            if (id == Android.Resource.Id.Home)
            {
                // Unlike the document screen, no fragment is consulted before leaving.
                Intent intent = new Intent();
                intent.SetClass(this, typeof(Menu.MenuActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);

                StartActivity(intent);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
