using System;
using System.Globalization;
using Android.App;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Presentation.Dialogs
{
    /// <summary>
    /// Asks for the quantity of a document line: for a new count the quantity to add, when
    /// editing the line's new entered quantity. OK hands the line, its input method and the
    /// quantity to the callback; a quantity that is not a number or is negative is refused with a message.
    /// </summary>
    public class DocumentLineDialog
    {
        public enum DocumentLineMode
        {
            New,
            Edit
        }

        private readonly DocumentLine line;
        private readonly DocumentLineInputMethod method;
        private readonly DocumentLineMode mode;
        private readonly Action<DocumentLine, DocumentLineInputMethod, decimal> onConfirmed;

        public DocumentLineDialog(DocumentLine line, DocumentLineInputMethod method, DocumentLineMode mode, Action<DocumentLine, DocumentLineInputMethod, decimal> onConfirmed)
        {
            this.line = line;
            this.method = method;
            this.mode = mode;
            this.onConfirmed = onConfirmed;
        }

        public AlertDialog Show(Activity activity)
        {
            View view = activity.LayoutInflater.Inflate(Resource.Layout.DocumentLineDialog, null);
            EditText qty = view.FindViewById<EditText>(Resource.Id.documentLineQty);
            view.FindViewById<TextView>(Resource.Id.documentLineInfo).Text = string.Format(activity.GetString(Resource.String.document_line_entered), line.EnteredQty.ToString("0.###"));
            if (mode == DocumentLineMode.Edit)
            {
                qty.Text = line.EnteredQty.ToString("0.###", CultureInfo.InvariantCulture);
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            builder.SetTitle(line.Item.Description);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.ok, (sender, args) =>
            {
                decimal value;
                if (decimal.TryParse(qty.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out value) && value >= 0)
                {
                    onConfirmed(line, method, value);
                }
                else
                {
                    Toast.MakeText(activity, Resource.String.InvalidQty, ToastLength.Short).Show();
                }
            });
            builder.SetNegativeButton(Resource.String.cancel, (sender, args) => { });
            return builder.Show();
        }
    }
}
