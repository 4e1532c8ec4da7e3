using Android.App;
using Android.Content.PM;
using Presentation.Activities.Base;

namespace Presentation.Activities.Menu
{
    /// <summary>
    /// The main menu, opened by a successful login (LoginFragment) for its result.
    /// </summary>
    [Activity(Label = "Menu", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MenuActivity : InventoryActivity
    {
    }
}
