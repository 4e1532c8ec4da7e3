using Android.App;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using Presentation.Activities.Base;
using Presentation.Contracts;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.Utility
{
    /// <summary>
    /// The stores replicated to the device. Choosing one makes it the store the app works in: it is
    /// saved as the StoreId setting and the terminal is loaded again for it, keeping who is signed in.
    /// </summary>
    [Activity(Label = "StoreSelection", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class StoreSelectionActivity : InventoryActivity
    {
        TerminalModel terminalModel;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");

            terminalModel = new TerminalModel(this);
            var adapter = new UtilityAdapter<Store>(store => store.Id, store => store.Description, StoreSelected);
            adapter.ShowIn(this, ContentId);
            adapter.SetItems(await terminalModel.GetStores());
        }

        async void StoreSelected(Store store)
        {
            PreferenceUtils.SetString(this, PreferenceKeys.StoreId, store.Id);
            Staff staff = AppData.Terminal.Staff;
            AppData.Terminal = await terminalModel.GetTerminal(PreferenceUtils.GetString(this, PreferenceKeys.TerminalId, ""), store.Id);
            AppData.Terminal.Staff = staff;
            Finish();
        }
    }
}
