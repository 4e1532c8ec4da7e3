using Android.App;
using Android.Content.PM;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The item card lookup, opened from the menu's ItemLookup action.
    /// </summary>
    [Activity(Label = "ItemLookup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ItemLookupActivity : LookupActivity
    {
        protected override LookupSearchFragment NewFragment()
        {
            return ItemLookupFragment.NewInstance();
        }
    }
}
