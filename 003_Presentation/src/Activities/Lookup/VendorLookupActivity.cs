using Android.App;
using Android.Content.PM;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The vendor card lookup, opened from the menu's VendorLookup action.
    /// </summary>
    [Activity(Label = "VendorLookup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class VendorLookupActivity : LookupActivity
    {
        protected override LookupSearchFragment NewFragment()
        {
            return VendorLookupFragment.NewInstance();
        }
    }
}
