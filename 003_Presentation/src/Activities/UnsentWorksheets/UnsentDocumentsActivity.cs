using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.UnsentWorksheets
{
    /// <summary>
    /// The documents saved on the device, opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "UnsentDocuments", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class UnsentDocumentsActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
