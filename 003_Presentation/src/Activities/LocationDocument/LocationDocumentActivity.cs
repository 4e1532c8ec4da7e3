using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.LocationDocument
{
    /// <summary>
    /// Chooses documents by transfer location, opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "LocationDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LocationDocumentActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
