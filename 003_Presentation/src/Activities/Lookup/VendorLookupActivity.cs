using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The vendor card lookup, opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "VendorLookup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class VendorLookupActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
