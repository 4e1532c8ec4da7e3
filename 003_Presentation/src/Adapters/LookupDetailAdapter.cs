using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// The lines of a card (or of a lookup's search results): each line's caption and value.
    /// </summary>
    public class LookupDetailAdapter : InventoryAdapter<LookupLine>
    {
        public LookupDetailAdapter() : base(null)
        {
        }

        public LookupDetailAdapter(Action<LookupLine> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.ListRow; }
        }

        protected override void BindRow(View row, LookupLine line)
        {
            row.FindViewById<TextView>(Resource.Id.rowTitle).Text = line.Caption;
            row.FindViewById<TextView>(Resource.Id.rowDetail).Text = line.Value;
        }
    }
}
