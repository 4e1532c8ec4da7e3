using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using Presentation.Activities.Base;
using Presentation.Activities.Journal;
using Presentation.Models;

namespace Presentation.Activities.MaskList
{
    /// <summary>
    /// The worklists opened from the menu: the local masks of the "MaskType" extra, and of the
    /// "MaskGroup" extra when there is one. A mask opens its journal (JournalActivity); a mask that
    /// uses areas first lists its counting areas, searchable, and the chosen area's journal opens.
    /// Up and back return from the areas to the masks.
    /// </summary>
    [Activity(Label = "MaskList", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MaskListActivity : InventoryActivity, SearchView.IOnQueryTextListener
    {
        protected MaskModel MaskModel;
        private CountingAreaModel countingAreaModel;
        private RecyclerView recyclerView;
        private SearchView areaSearchView;
        private MaskAdapter maskAdapter;
        private CountingAreaAdapter areaAdapter;

        /// <summary>
        /// The mask whose counting areas are listed; null while the masks are listed.
        /// </summary>
        private Mask areaMask;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Intent.GetStringExtra("Caption");
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back);

            MaskModel = new MaskModel(this);
            countingAreaModel = new CountingAreaModel(this);

            View view = LayoutInflater.Inflate(Resource.Layout.MaskList, FindViewById<ViewGroup>(ContentId));
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.maskRecyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            areaSearchView = view.FindViewById<SearchView>(Resource.Id.areaSearchView);
            areaSearchView.SetOnQueryTextListener(this);
            areaSearchView.Visibility = ViewStates.Gone;

            maskAdapter = new MaskAdapter(MaskClicked);
            areaAdapter = new CountingAreaAdapter(AreaClicked);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The counts change while a journal is open, so the list is read again on return.
            Refresh();
        }

        /// <summary>
        /// The masks this screen lists.
        /// </summary>
        protected virtual Task<List<Mask>> LoadMasks()
        {
            return MaskModel.MasksGetByType((MaskType)Intent.Extras.GetInt("MaskType"), Intent.GetStringExtra("MaskGroup"));
        }

        private async void Refresh()
        {
            if (areaMask == null)
            {
                maskAdapter.SetItems(await LoadMasks());
                recyclerView.SetAdapter(maskAdapter);
            }
            else
            {
                ShowAreas(await countingAreaModel.CountingAreasGetByMaskId(areaMask.Id));
            }
        }

        private void ShowAreas(List<CountingArea> areas)
        {
            areaAdapter.SetItems(areas);
            recyclerView.SetAdapter(areaAdapter);
        }

        private void MaskClicked(Mask mask)
        {
            if (!mask.UseArea)
            {
                OpenJournal(mask.Id, string.Empty, mask.Description);
                return;
            }
            areaMask = mask;
            Title = mask.Description;
            areaSearchView.Visibility = ViewStates.Visible;
            Refresh();
        }

        private void AreaClicked(CountingArea area)
        {
            OpenJournal(areaMask.Id, area.AreaId, areaMask.Description + " - " + area.AreaName);
        }

        private void OpenJournal(string maskId, string areaId, string caption)
        {
            var intent = new Intent();
            intent.SetClass(this, typeof(JournalActivity));
            intent.PutExtra("MaskId", maskId);
            intent.PutExtra("AreaId", areaId);
            intent.PutExtra("Caption", caption);
            StartActivity(intent);
        }

        /// <summary>
        /// From the areas back to the masks; false when the masks are listed.
        /// </summary>
        private bool GoBack()
        {
            if (areaMask == null)
                return false;
            areaMask = null;
            Title = Intent.GetStringExtra("Caption");
            areaSearchView.SetQuery(string.Empty, false);
            areaSearchView.Visibility = ViewStates.Gone;
            Refresh();
            return true;
        }

        public override void OnBackPressed()
        {
            if (!GoBack())
                base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                if (!GoBack())
                    Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public bool OnQueryTextChange(string newText)
        {
            if (areaMask != null && string.IsNullOrEmpty(newText))
                Refresh();
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            SearchAreas(query);
            return true;
        }

        private async void SearchAreas(string query)
        {
            ShowAreas(await countingAreaModel.CountingAreasSearch(areaMask.Id, query));
        }
    }
}
