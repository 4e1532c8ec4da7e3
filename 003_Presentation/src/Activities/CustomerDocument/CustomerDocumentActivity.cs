using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.CustomerDocument
{
    /// <summary>
    /// Chooses documents by customer, opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "CustomerDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CustomerDocumentActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
