/*
 * Lists locations to pick for a document and opens the select document screen for the tapped one.
 * On creation it reads the document settings from its arguments and runs an empty-query search;
 * clearing the search box repeats that search. Each search fills the adapter and toggles between
 * the list and an empty view showing a no-locations message. A tapped location's id becomes the
 * Value passed on, and the other settings are forwarded as they were received.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using Presentation.Activities.Document;
using Presentation.Activities.Menu;
using Presentation.Adapters;
using Presentation.Extensions;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using Presentation.Activities.Base;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace Presentation.Activities.LocationDocument
{
    public class LocationDocumentFragment : InventoryFragment, SearchView.IOnQueryTextListener
    {
        /// <summary>
        /// Holds the latest search result, which may be null when the model returns none.
        /// </summary>
        private List<Location> locations;
        private LocationAdapter adapter;
        private LocationModel locationModel;
        /// <summary>
        /// Guards LocationSearch; a query submitted while one is running is dropped.
        /// </summary>
        private bool searchInProgress = false;
        private RecyclerView itemLookupRecyclerView;
        private SearchView searchView;
        private View emptyView;
        private DocumentInputType inputType;
        private bool isReceivePO;
        private DocumentValueType valueType;
        private DocumentProcessType documentProcessType;
        private string locationCode;
        private DocumentType documentType;

        public static LocationDocumentFragment NewInstance()
        {
            return new LocationDocumentFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            locationModel = new LocationModel(Activity);
            // Missing argument keys give 0 for the enum casts, false for IsReceivePO and an empty
            // location code.
            valueType = (DocumentValueType)Arguments.GetInt("ValueType");
            documentProcessType = (DocumentProcessType)Arguments.GetInt("DocumentProcessType");
            locationCode = Arguments.GetString("LocationCode", "");
            documentType = (DocumentType)Arguments.GetInt("DocumentType");
            inputType = (DocumentInputType)Arguments.GetInt("InputType");
            isReceivePO = Arguments.GetBoolean("IsReceivePO");
            // The caption replaces the activity title unless debug settings are in use.
            if (!AppData.UseDebugSettings(Activity))
            {
                Activity.Title = Arguments.GetString("Caption", string.Empty);
            }

            View view = ViewUtils.Inflate(inflater, Resource.Layout.LocationDocumentLayout, null);
            itemLookupRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.itemListRecyclerView);
            emptyView = view.FindViewById(Resource.Id.vwEmpty);
            // The empty view's icon is tinted with the RetailGreen colour, and its text is set to
            // the no-locations string.
            ImageUtils.TintImage(view.FindViewById<ImageView>(Resource.Id.imageEmpty).Drawable, new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.RetailGreen)));
            view.FindViewById<TextView>(Resource.Id.txtEmpty).Text = GetString(Resource.String.EmptyNoLocations);

            itemLookupRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            itemLookupRecyclerView.HasFixedSize = true;
            itemLookupRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));
            searchView = view.FindViewById<SearchView>(Resource.Id.searchView);
            searchView.SetIconifiedByDefault(false);
            searchView.SetOnQueryTextListener(this);

            adapter = new LocationAdapter(ItemClicked);
            itemLookupRecyclerView.SetAdapter(adapter);

            // Runs the initial search with an empty query through the same path as a submit.
            OnQueryTextSubmit(string.Empty);

            return view;
        }

        private void ItemClicked(Location location)
        {
            Intent selectDocument = new Intent();
            selectDocument.SetClass(Activity, typeof(Activities.SelectDocument.SelectDocumentActivity));
            selectDocument.PutExtra("LocationCode", locationCode);
            selectDocument.PutExtra("ValueType", (int)valueType);
            // Value carries the tapped location's id, and its name becomes the next screen's
            // caption; the rest is passed through from this fragment's arguments.
            selectDocument.PutExtra("Value", location.Id);
            selectDocument.PutExtra("DocumentProcessType", (int)documentProcessType);
            selectDocument.PutExtra("DocumentType", (int)documentType);
            selectDocument.PutExtra("InputType", (int)inputType);
            selectDocument.PutExtra("IsReceivePO", isReceivePO);
            selectDocument.PutExtra("Caption", location.Name);
            StartActivity(selectDocument);
        }

        public bool OnQueryTextChange(string newText)
        {
            // Emptying the box reruns the empty-query search used at start; other text changes
            // wait for submit.
            if (string.IsNullOrEmpty(newText))
            {
                OnQueryTextSubmit(string.Empty);
            }
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            LocationSearch(query);
            return false;
        }

        private async void LocationSearch(string query)
        {
            if (!searchInProgress)
            {
                searchInProgress = true;
                List<Location> list = await locationModel.LocationSearch(query);
                // A null or empty result hides the list and shows the empty view; any other result
                // shows the list and hides the empty view.
                if (list == null || list.Count == 0)
                {
                    itemLookupRecyclerView.Visibility = ViewStates.Gone;
                    emptyView.Visibility = ViewStates.Visible;
                }
                else
                {
                    itemLookupRecyclerView.Visibility = ViewStates.Visible;
                    emptyView.Visibility = ViewStates.Gone;
                }
                // The adapter is given the result even when it is null or empty.
                locations = list;
                adapter.SetItems(locations);
                searchInProgress = false;
            }
        }
    }
}
