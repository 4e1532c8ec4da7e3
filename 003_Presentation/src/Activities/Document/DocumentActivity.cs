/*
 * Hosts the document screen. On first creation it places a DocumentFragment in the content area,
 * tagged so it can be found again, with the launching intent's extras as its arguments. The action
 * bar's up button is routed through that fragment's GoBack. GoBack receives a callback that
 * returns to the menu screen, so the fragment can run it itself. If no such fragment is found, the
 * callback runs at once.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Infrastructure.BS;
using Presentation.Activities.Base;
using Presentation.Activities.Base.Adapters;
using Presentation.Activities.Menu;

namespace Presentation.Activities.Document
{
    [Activity(Label = "Document",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
              )]
    public class DocumentActivity : InventoryActivity
    {
        const string DocumentFragmentTag = "DocumentFragmentTag";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_mtrl_am_alpha);

            // The FragmentManager restores the fragment after a recreation, so the fragment is
            // created here only when there is no saved state.
            if (bundle == null)
            {
                DocumentFragment documentFragment = DocumentFragment.NewInstance();
                documentFragment.Arguments = Intent.Extras;

                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, documentFragment, DocumentFragmentTag);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            if (id == Android.Resource.Id.Home)
            {
                GoBack(() =>
                {
                    Intent intent = new Intent();
                    intent.SetClass(this, typeof(Menu.MenuActivity));
                    // ClearTop with SingleTop returns to an existing menu activity and closes the
                    // activities above it, instead of opening a new copy.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.SingleTop);

                    StartActivity(intent);
                });
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void GoBack(System.Action goBack)
        {
            var documentFragment = FragmentManager.FindFragmentByTag(DocumentFragmentTag);
            if (documentFragment is DocumentFragment)
            {
                (documentFragment as DocumentFragment).GoBack(goBack);
            }
            else
            {
                goBack();
            }
        }

    }
}
