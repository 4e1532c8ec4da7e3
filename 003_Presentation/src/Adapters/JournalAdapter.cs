/*
 * Binds journal lines to rows. Each row shows the item description with any variant id, and the
 * quantity with its unit. Each row's overflow button gets a listener that holds its line and calls
 * onOverflowClicked with the button view and the line. SetJournalLines lets callers replace the
 * rows through the base SetItems.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// The journal's rows: each line's item, quantity and unit of measure, with an overflow button
    /// whose tap hands the button and the line to onOverflowClicked (the line's popup menu).
    /// </summary>
    public class JournalAdapter : InventoryAdapter<JournalLine>
    {
        /// <summary>
        /// Supplied by the screen that owns the journal. The base gets null in place of a row-click
        /// action.
        /// </summary>
        readonly Action<View, JournalLine> onOverflowClicked;

        public JournalAdapter(Action<View, JournalLine> onOverflowClicked) : base(null)
        {
            this.onOverflowClicked = onOverflowClicked;
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.JournalRow; }
        }

        public void SetJournalLines(List<JournalLine> journalLines)
        {
            SetItems(journalLines);
        }

        protected override void BindRow(View row, JournalLine line)
        {
            string description = line.Item.Description;
            // The variant id is added after a single space, e.g. "Shirt 002".
            if (line.Item.Variant != null)
                description += " " + line.Item.Variant.Id;
            row.FindViewById<TextView>(Resource.Id.journalItemDescription).Text = description;
            // UnitOfMeasure must not be null here. "0.##" rounds to two places, so a Qty of 3.456
            // in unit BOX reads "3.46 BOX".
            row.FindViewById<TextView>(Resource.Id.journalItemQty).Text = line.Qty.ToString("0.##") + " " + line.UnitOfMeasure.Id;
            View overflow = row.FindViewById(Resource.Id.journalOverflow);
            // The listener is replaced on each bind, so a reused row hands over its current line.
            overflow.SetOnClickListener(new OverflowClick(this, line));
        }

        class OverflowClick : Java.Lang.Object, View.IOnClickListener
        {
            readonly JournalAdapter adapter;
            readonly JournalLine line;

            public OverflowClick(JournalAdapter adapter, JournalLine line)
            {
                this.adapter = adapter;
                this.line = line;
            }

            public void OnClick(View v)
            {
                adapter.onOverflowClicked(v, line);
            }
        }
    }
}
