using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;

namespace Presentation.Activities.UnsentWorksheets
{
    /// <summary>
    /// The worksheets not yet sent, opened from the menu; so far it shows only its caption.
    /// </summary>
    [Activity(Label = "UnsentWorksheets", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class UnsentWorksheetsActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
        }
    }
}
