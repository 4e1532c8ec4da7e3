using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using Presentation.Activities.MaskList;

namespace Presentation.Activities.UnsentWorksheets
{
    /// <summary>
    /// The worksheets not sent yet, opened from the menu: the masks whose journals hold lines. A
    /// mask opens its journal as in the mask list (through its counting areas when it uses areas).
    /// </summary>
    [Activity(Label = "UnsentWorksheets", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class UnsentWorksheetsActivity : MaskListActivity
    {
        protected override Task<List<Mask>> LoadMasks()
        {
            return MaskModel.MasksGetUnsent();
        }
    }
}
