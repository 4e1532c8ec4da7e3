/*
 * Shows one row per error log entry: the time it was logged and its message. The onClick action is
 * passed to InventoryAdapter for the row taps.
 */
using System;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// The error log's rows: when each error was logged and its message.
    /// </summary>
    public class ErrorLogAdapter : InventoryAdapter<Log>
    {
        public ErrorLogAdapter(Action<Log> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.ErrorLogRow; }
        }

        protected override void BindRow(View row, Log log)
        {
            // "g" is the current culture's short date and short time pattern, so the layout
            // follows the device's locale.
            row.FindViewById<TextView>(Resource.Id.logDate).Text = log.CreateDate.ToString("g");
            row.FindViewById<TextView>(Resource.Id.logMessage).Text = log.Message;
        }
    }
}
