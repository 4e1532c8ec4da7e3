/*
 * Binds a list of T into RecyclerView rows through one layout and a BindRow step, both supplied by
 * the subclass, and sends row taps back to a callback. SetItems replaces the list and refreshes
 * the view. OnCreateViewHolder inflates a row and wraps it in a holder that listens for clicks.
 * OnBindViewHolder stores the row's item on that holder before BindRow fills the views, so a later
 * tap reports the item last bound to that recycled row.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;

namespace Presentation.Activities.Base.Adapters
{
    /// <summary>
    /// A list adapter with one row layout: it shows the items given to SetItems, binds each row with
    /// BindRow and hands a tapped row's item to the click callback.
    /// </summary>
    public abstract class InventoryAdapter<T> : RecyclerView.Adapter
    {
        readonly Action<T> onClick;
        /// <summary>
        /// Starts empty, so ItemCount is 0 until the first SetItems call.
        /// </summary>
        List<T> items = new List<T>();

        protected InventoryAdapter(Action<T> onClick)
        {
            this.onClick = onClick;
        }

        protected abstract int RowLayout { get; }

        protected abstract void BindRow(View row, T item);

        /// <summary>
        /// Null shows an empty list.
        /// </summary>
        public void SetItems(List<T> items)
        {
            // The caller's list is kept by reference. Changes the caller makes to it later reach
            // the view only after another notify.
            this.items = items ?? new List<T>();
            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The parent is passed so the row's layout params resolve, but attachToRoot is false
            // because the RecyclerView attaches the row itself.
            View row = LayoutInflater.From(parent.Context).Inflate(RowLayout, parent, false);
            return new RowViewHolder(row, this);
        }

        /// <summary>
        /// The holder's Item is set before BindRow. A reused row then reports its current item on
        /// tap, not the one it showed before.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((RowViewHolder)holder).Item = items[position];
            BindRow(holder.ItemView, items[position]);
        }

        class RowViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            readonly InventoryAdapter<T> adapter;

            public RowViewHolder(View row, InventoryAdapter<T> adapter) : base(row)
            {
                this.adapter = adapter;
                row.SetOnClickListener(this);
            }

            public T Item { get; set; }

            public void OnClick(View v)
            {
                // With a null callback, rows still take clicks but nothing happens.
                if (adapter.onClick != null)
                {
                    adapter.onClick(Item);
                }
            }
        }
    }
}
