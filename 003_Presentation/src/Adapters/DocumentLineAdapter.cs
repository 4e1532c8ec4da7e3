/*
 * Binds each document line to one row. The title is the item description, and the detail joins the
 * item, variant and unit ids. The quantity field shows the entered amount alone for blind counts,
 * or the entered and expected amounts side by side. Each bind gives the row's overflow view a new
 * listener that holds that line and calls onOverflowClicked with the tapped view and the line.
 */
using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// A document's lines: the item, its variant and unit, and the entered quantity, beside the
    /// expected one unless the count is blind. The overflow view of a row hands the row's view and
    /// line to onOverflowClicked.
    /// </summary>
    public class DocumentLineAdapter : InventoryAdapter<DocumentLine>
    {
        /// <summary>
        /// Set once per adapter, so every row in the list follows the same blind or non-blind rule.
        /// </summary>
        private readonly DocumentInputType inputType;
        private readonly Action<View, DocumentLine> onOverflowClicked;

        public DocumentLineAdapter(DocumentInputType inputType, Action<View, DocumentLine> onOverflowClicked) : base(null)
        {
            this.inputType = inputType;
            this.onOverflowClicked = onOverflowClicked;
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.DocumentLineRow; }
        }

        protected override void BindRow(View row, DocumentLine line)
        {
            // The detail grows step by step: item 1000, variant 002 and unit PCS give "1000 / 002
            // PCS". A missing variant or unit drops only that part.
            string detail = line.Item.Id;
            if (line.Item.Variant != null)
            {
                detail += " / " + line.Item.Variant.Id;
            }
            if (line.UnitOfMeasure != null)
            {
                detail += "  " + line.UnitOfMeasure.Id;
            }
            row.FindViewById<TextView>(Resource.Id.rowTitle).Text = line.Item.Description;
            row.FindViewById<TextView>(Resource.Id.rowDetail).Text = detail;

            // For both Blind and BlindRecount, only EnteredQty is shown and Qty stays off screen.
            bool blind = inputType == DocumentInputType.Blind || inputType == DocumentInputType.BlindRecount;
            // Both quantities use "0.###", so an entered 12.5 against an expected 20 reads "12.5 /
            // 20".
            row.FindViewById<TextView>(Resource.Id.lineQty).Text = blind ? line.EnteredQty.ToString("0.###") : line.EnteredQty.ToString("0.###") + " / " + line.Qty.ToString("0.###");
            // A fresh listener is set on every bind, so a reused row view reports the line it
            // shows now, not the one it held before.
            row.FindViewById(Resource.Id.lineOverflow).SetOnClickListener(new OverflowClickListener(this, line));
        }

        private class OverflowClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private readonly DocumentLineAdapter adapter;
            private readonly DocumentLine line;

            public OverflowClickListener(DocumentLineAdapter adapter, DocumentLine line)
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
