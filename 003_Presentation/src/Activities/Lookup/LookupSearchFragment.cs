using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using Presentation.Activities.Base;
using Presentation.Activities.LookupDetailScreen;
using Presentation.Adapters;
using Presentation.Utils;
using Presentation.Utils.Utils;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// A lookup: a search over a local table and the entries found. A picked entry, or the entity
    /// that the menu action names (EntityId), opens its card in LookupDetailActivity with the
    /// action's CardView, LocationCode and Caption.
    /// </summary>
    public abstract class LookupSearchFragment : InventoryFragment, SearchView.IOnQueryTextListener
    {
        protected RecyclerView listRecyclerView;
        protected SearchView searchView;
        protected ImageView barcodeImage;

        protected abstract LookupDetailFragment.LookupType Type { get; }

        /// <summary>
        /// Shows the entries that match the query; an empty query lists them all where the table
        /// allows it.
        /// </summary>
        protected abstract void Search(string query);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (!AppData.UseDebugSettings(Activity))
            {
                Activity.Title = Arguments.GetString("Caption", string.Empty);
            }

            View view = ViewUtils.Inflate(inflater, Resource.Layout.LookupSearch, null);
            listRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.itemListRecyclerView);
            listRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            listRecyclerView.HasFixedSize = true;
            listRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));
            searchView = view.FindViewById<SearchView>(Resource.Id.searchView);
            searchView.SetIconifiedByDefault(false);
            searchView.SetOnQueryTextListener(this);
            barcodeImage = view.FindViewById<ImageView>(Resource.Id.barcodeImage);

            // Only on first creation: back from the card returns to the search.
            string entityId = Arguments.GetString("EntityId", string.Empty);
            if (savedInstanceState == null && entityId != string.Empty)
            {
                OpenDetail(entityId, string.Empty, string.Empty);
            }
            Search(string.Empty);
            return view;
        }

        public virtual bool OnQueryTextChange(string newText)
        {
            if (string.IsNullOrEmpty(newText))
            {
                Search(string.Empty);
            }
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            Search(query);
            return false;
        }

        protected void OpenDetail(string entityId, string barcode, string variantId)
        {
            Intent intent = new Intent();
            intent.SetClass(Activity, typeof(LookupDetailActivity));
            intent.PutExtra("LookupType", (int)Type);
            intent.PutExtra("EntityId", entityId);
            intent.PutExtra("CardView", Arguments.GetString("CardView", string.Empty));
            intent.PutExtra("Barcode", barcode);
            intent.PutExtra("VariantId", variantId);
            intent.PutExtra("LocationCode", Arguments.GetString("LocationCode", string.Empty));
            intent.PutExtra("Caption", Arguments.GetString("Caption", string.Empty));
            StartActivity(intent);
        }

        /// <summary>
        /// Customers and vendors are listed as lines of id and name; a tapped line opens its card.
        /// </summary>
        protected void ShowEntries(List<LookupLine> entries)
        {
            LookupDetailAdapter adapter = new LookupDetailAdapter(line => OpenDetail(line.Caption, string.Empty, string.Empty));
            adapter.SetItems(entries);
            listRecyclerView.SetAdapter(adapter);
        }
    }
}
