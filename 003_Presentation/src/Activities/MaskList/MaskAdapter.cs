using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Activities.MaskList
{
    /// <summary>
    /// The rows of the mask lists: each mask's description and the number of its journal lines.
    /// </summary>
    public class MaskAdapter : InventoryAdapter<Mask>
    {
        public MaskAdapter(Action<Mask> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.MaskRow; }
        }

        protected override void BindRow(View row, Mask mask)
        {
            row.FindViewById<TextView>(Resource.Id.maskRowCaption).Text = mask.Description;
            row.FindViewById<TextView>(Resource.Id.maskRowCount).Text = string.Format(row.Context.GetString(Resource.String.journal_count), mask.Journal.NumberOfJournalLines);
        }
    }

    /// <summary>
    /// The rows of a mask's counting areas: each area's name and the number of lines counted in it.
    /// </summary>
    public class CountingAreaAdapter : InventoryAdapter<CountingArea>
    {
        public CountingAreaAdapter(Action<CountingArea> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.MaskRow; }
        }

        protected override void BindRow(View row, CountingArea area)
        {
            row.FindViewById<TextView>(Resource.Id.maskRowCaption).Text = area.AreaName;
            row.FindViewById<TextView>(Resource.Id.maskRowCount).Text = string.Format(row.Context.GetString(Resource.String.journal_count), string.IsNullOrEmpty(area.ItemCount) ? "0" : area.ItemCount);
        }
    }
}
