/*
 * Lists every DataSync record, with its id as the title and its counts and date as the detail.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using Presentation.Activities.Base;
using Presentation.Models;

namespace Presentation.Activities.Utility
{
    /// <summary>
    /// The replication status of each table: its code, how many of its records were received of
    /// the total, and when.
    /// </summary>
    [Activity(Label = "DataRetrieval", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class DataRetrievalActivity : InventoryActivity
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");

            // Rows get no click action, and the list is shown before the records arrive.
            var adapter = new UtilityAdapter<DataSync>(sync => sync.Id, Status, null);
            adapter.ShowIn(this, ContentId);
            adapter.SetItems(await new DataSyncModel(this).DataSyncGetAll());
        }

        string Status(DataSync sync)
        {
            // "g" gives the current culture's short date and time. A missing date shows the
            // unknown text, for example counts 50 of 200 with no date.
            string when = sync.CreateDate.HasValue ? sync.CreateDate.Value.ToString("g") : GetString(Resource.String.unknown);
            return string.Format(GetString(Resource.String.data_retrieval_row), sync.Count, sync.TotalCount, when);
        }
    }
}
