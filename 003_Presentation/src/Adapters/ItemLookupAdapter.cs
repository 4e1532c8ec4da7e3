using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// The items an item search found: each item's description, and its id with the barcode it
    /// was found by.
    /// </summary>
    public class ItemLookupAdapter : InventoryAdapter<InventoryItem>
    {
        public ItemLookupAdapter(Action<InventoryItem> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.ListRow; }
        }

        protected override void BindRow(View row, InventoryItem item)
        {
            row.FindViewById<TextView>(Resource.Id.rowTitle).Text = item.Description;
            row.FindViewById<TextView>(Resource.Id.rowDetail).Text = item.Barcode == null ? item.Id : item.Id + "  " + item.Barcode.Id;
        }
    }
}
