/*
 * Hosts MenuFragment in the content area and sends Up and back to it, so each press first moves
 * one menu level up. The fragment is looked up by its tag on every press instead of being kept in
 * a field.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.Menu
{
    /// <summary>
    /// The main menu, opened by a successful login (LoginFragment) for its result. Up and back go
    /// one menu level up; back at the root leaves the menu.
    /// </summary>
    [Activity(Label = "Menu", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MenuActivity : InventoryActivity
    {
        const string MenuFragmentTag = "MenuFragmentTag";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A null bundle means a fresh start; on recreation the fragment manager restores the
            // tagged fragment itself, so it is not added a second time.
            if (bundle == null)
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, MenuFragment.NewInstance(), MenuFragmentTag);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                var menuFragment = FragmentManager.FindFragmentByTag<MenuFragment>(MenuFragmentTag);
                if (menuFragment != null)
                {
                    menuFragment.GoBack();
                }
                // Up is consumed even when GoBack returns false, so at the root Up leaves the
                // screen as it is, unlike back.
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            var menuFragment = FragmentManager.FindFragmentByTag<MenuFragment>(MenuFragmentTag);
            if (menuFragment == null || !menuFragment.GoBack())
            {
                base.OnBackPressed();
            }
        }
    }
}
