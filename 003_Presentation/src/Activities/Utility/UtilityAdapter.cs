using System;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Activities.Utility
{
    /// <summary>
    /// The rows of the utility screens' lists: a title and a detail line for each item.
    /// </summary>
    public class UtilityAdapter<T> : InventoryAdapter<T>
    {
        readonly Func<T, string> title;
        readonly Func<T, string> detail;

        public UtilityAdapter(Func<T, string> title, Func<T, string> detail, Action<T> onClick) : base(onClick)
        {
            this.title = title;
            this.detail = detail;
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.ListRow; }
        }

        protected override void BindRow(View row, T item)
        {
            row.FindViewById<TextView>(Resource.Id.rowTitle).Text = title(item);
            row.FindViewById<TextView>(Resource.Id.rowDetail).Text = detail(item);
        }

        /// <summary>
        /// Shows the list, with this adapter, as the activity's content.
        /// </summary>
        public void ShowIn(Activity activity, int contentId)
        {
            View view = activity.LayoutInflater.Inflate(Resource.Layout.UtilityList, activity.FindViewById<ViewGroup>(contentId), true);
            RecyclerView list = view.FindViewById<RecyclerView>(Resource.Id.utilityRecyclerView);
            list.SetLayoutManager(new LinearLayoutManager(activity));
            list.SetAdapter(this);
        }
    }
}
