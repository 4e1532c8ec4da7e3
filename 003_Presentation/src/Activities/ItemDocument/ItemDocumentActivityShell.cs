// In place of ItemDocumentActivity.cs until ItemDocumentFragment.cs compiles (issue 7): delete this file when those two join the build.
using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.ItemDocument
{
    /// <summary>
    /// Opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "ItemDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ItemDocumentActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
