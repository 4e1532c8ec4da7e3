/*
 * Builds an alert that asks for a journal quantity and fills its info text and field from the data
 * it was given. The title is the item description plus any variant id. OK parses the field in the
 * current culture, and only a non-negative number is awaited through onConfirmed. Anything else
 * shows the InvalidQty toast.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Presentation.Dialogs
{
    /// <summary>
    /// Asks for the quantity of a journal line: of a new item (New), of an item already counted on
    /// the mask (Edit, showing what is counted so far), or the line's own quantity (Edit of a
    /// line). OK hands a valid quantity to the callback.
    /// </summary>
    public class JournalLineDialog
    {
        public enum JournalLineMode
        {
            New,
            Edit
        }

        readonly InventoryItem item;
        readonly JournalLine line;
        readonly Mask mask;
        readonly JournalLineMode mode;
        readonly Func<decimal, Task> onConfirmed;

        /// <summary>
        /// Chains to the item constructor with line.Item. A non-null line marks the editing of that
        /// one line.
        /// </summary>
        public JournalLineDialog(JournalLine line, Mask mask, JournalLineMode mode, Func<decimal, Task> onConfirmed)
            : this(line.Item, mask, mode, onConfirmed)
        {
            this.line = line;
        }

        public JournalLineDialog(InventoryItem item, Mask mask, JournalLineMode mode, Func<decimal, Task> onConfirmed)
        {
            this.item = item;
            this.mask = mask;
            this.mode = mode;
            this.onConfirmed = onConfirmed;
        }

        public AlertDialog Show(Activity activity)
        {
            View view = activity.LayoutInflater.Inflate(Resource.Layout.JournalLineDialog, null);
            TextView info = view.FindViewById<TextView>(Resource.Id.journalLineInfo);
            EditText qty = view.FindViewById<EditText>(Resource.Id.journalLineQty);

            // A given line takes priority over the mode: its quantity fills the field, and its
            // unit is named in the info text.
            if (line != null)
            {
                qty.Text = line.Qty.ToString("0.##", CultureInfo.CurrentCulture);
                info.Text = string.Format(activity.GetString(Resource.String.journal_line_uom), line.UnitOfMeasure.Id);
            }
            else if (mode == JournalLineMode.Edit)
            {
                // Sums every journal line with the same item Id, whatever its area, unit or
                // variant. For example, lines of 2 and 3.5 show 5.5 counted.
                decimal counted = mask.Journal.JournalLines.Where(x => x.Item.Id == item.Id).Sum(x => x.Qty);
                info.Text = string.Format(activity.GetString(Resource.String.journal_line_counted), counted.ToString("0.##", CultureInfo.CurrentCulture));
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            builder.SetTitle(item.Variant == null ? item.Description : item.Description + " " + item.Variant.Id);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.ok, async (sender, args) =>
            {
                decimal value;
                // CurrentCulture is used here, so on a device with a comma decimal separator "1,5"
                // reads as 1.5. Input such as "-1" or "abc" only shows the InvalidQty toast.
                if (decimal.TryParse(qty.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value >= 0)
                    await onConfirmed(value);
                else
                    Toast.MakeText(activity, Resource.String.InvalidQty, ToastLength.Short).Show();
            });
            // Cancel closes the dialog without calling onConfirmed.
            builder.SetNegativeButton(Resource.String.cancel, (sender, args) => { });
            return builder.Show();
        }
    }
}
