using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.SelectDocument
{
    /// <summary>
    /// The service's documents to choose from, opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "SelectDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SelectDocumentActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
