using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// The items chosen for an item document: each item's description, and its id with the
    /// chosen variant.
    /// </summary>
    public class ItemAdapter : InventoryAdapter<InventoryItem>
    {
        public ItemAdapter(Action<InventoryItem> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.ListRow; }
        }

        protected override void BindRow(View row, InventoryItem item)
        {
            row.FindViewById<TextView>(Resource.Id.rowTitle).Text = item.Description;
            row.FindViewById<TextView>(Resource.Id.rowDetail).Text = item.Variant == null ? item.Id : item.Id + " / " + item.Variant.Id;
        }
    }
}
