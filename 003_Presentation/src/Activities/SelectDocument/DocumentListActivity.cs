/*
 * Holds the shared list screen. Subclasses supply row text through RowTitle and RowDetail, handle
 * taps in ItemClicked and feed data through ShowItems, while this class builds the view, the
 * adapter and the optional search box. RowAdapter calls back into the activity for each row's
 * text, and taps reach the subclass through the delegate passed when the adapter is built. The
 * SearchView listener methods drive searching by calling the overridable Search.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Presentation.Activities.Base;
using Presentation.Activities.Base.Adapters;
using Presentation.Adapters;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace Presentation.Activities.SelectDocument
{
    /// <summary>
    /// A screen that lists things to choose from (documents, vendors, variants...), each as a
    /// title and a detail; with a search box when Searchable. Up leaves it like back.
    /// </summary>
    public abstract class DocumentListActivity<T> : InventoryActivity, SearchView.IOnQueryTextListener
    {
        private RowAdapter adapter;
        private TextView emptyText;

        protected abstract string RowTitle(T item);

        protected abstract string RowDetail(T item);

        protected abstract void ItemClicked(T item);

        protected virtual bool Searchable
        {
            get { return false; }
        }

        /// <summary>
        /// Called with the search box's text when it is submitted or cleared.
        /// </summary>
        protected virtual void Search(string query)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The caption comes from the starting screen; SelectDocuments sets it for the screen
            // it opens.
            Title = Intent.GetStringExtra("Caption");
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_mtrl_am_alpha);

            // With attachToRoot true, the layout is added to the content view and the returned
            // view is that content view, which still holds the children found below.
            View view = LayoutInflater.Inflate(Resource.Layout.DocumentList, FindViewById<ViewGroup>(ContentId), true);
            emptyText = view.FindViewById<TextView>(Resource.Id.txtEmptyList);
            RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.documentRecyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.AddItemDecoration(new DefaultItemDecoration(this));
            // The adapter is attached before any data arrives, so the list starts empty until a
            // subclass calls ShowItems.
            adapter = new RowAdapter(this);
            recyclerView.SetAdapter(adapter);

            // Searchable is read only here, so a subclass's override must give its answer by the
            // time OnCreate runs.
            if (Searchable)
            {
                SearchView searchView = view.FindViewById<SearchView>(Resource.Id.listSearchView);
                searchView.Visibility = ViewStates.Visible;
                // Keeps the box expanded instead of collapsed to an icon.
                searchView.SetIconifiedByDefault(false);
                searchView.SetOnQueryTextListener(this);
            }
        }

        /// <summary>
        /// Shows the items, or the empty text when there are none (null: the lookup failed).
        /// </summary>
        protected void ShowItems(List<T> items, int emptyTextId)
        {
            // For example, an empty list with document_none shows that text, and a list with items
            // clears it.
            emptyText.Text = items == null || items.Count == 0 ? GetString(emptyTextId) : string.Empty;
            adapter.SetItems(items);
        }

        /// <summary>
        /// Lists the service's documents for value (a vendor, customer or location), with the
        /// rest of this screen's extras.
        /// </summary>
        protected void SelectDocuments(string value, string caption)
        {
            Intent intent = new Intent();
            intent.SetClass(this, typeof(SelectDocumentActivity));
            // Every extra of this screen is copied first, then Value and Caption overwrite the
            // copied ones.
            intent.PutExtras(Intent.Extras);
            intent.PutExtra("Value", value);
            intent.PutExtra("Caption", caption);
            StartActivity(intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public bool OnQueryTextChange(string newText)
        {
            // Only a cleared box calls Search, so typing runs no query on each keystroke; clearing
            // calls Search with an empty string.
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

        private class RowAdapter : InventoryAdapter<T>
        {
            private readonly DocumentListActivity<T> activity;

            /// <summary>
            /// activity.ItemClicked binds the subclass's override, because the method is abstract.
            /// </summary>
            public RowAdapter(DocumentListActivity<T> activity) : base(activity.ItemClicked)
            {
                this.activity = activity;
            }

            protected override int RowLayout
            {
                get { return Resource.Layout.ListRow; }
            }

            protected override void BindRow(View row, T item)
            {
                row.FindViewById<TextView>(Resource.Id.rowTitle).Text = activity.RowTitle(item);
                row.FindViewById<TextView>(Resource.Id.rowDetail).Text = activity.RowDetail(item);
            }
        }
    }
}
