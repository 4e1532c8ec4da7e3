/*
 * Shows locations as rows, with the name as the title and the code as the detail. Row taps go
 * through the onClick action handed to InventoryAdapter.
 */
using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// Locations: each one's name and code.
    /// </summary>
    public class LocationAdapter : InventoryAdapter<Location>
    {
        public LocationAdapter(Action<Location> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.ListRow; }
        }

        protected override void BindRow(View row, Location location)
        {
            row.FindViewById<TextView>(Resource.Id.rowTitle).Text = location.Name;
            // The detail line carries the location's Id as its code.
            row.FindViewById<TextView>(Resource.Id.rowDetail).Text = location.Id;
        }
    }
}
