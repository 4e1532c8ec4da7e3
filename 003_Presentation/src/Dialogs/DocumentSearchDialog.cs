/*
 * Shows an alert with one text field, titled by the caption the caller passes. On OK, a trimmed,
 * non-blank id goes to onDocumentIdEntered. Cancel only closes the dialog.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Presentation.Dialogs
{
    /// <summary>
    /// Asks for a document id; OK hands a non-empty id to the callback.
    /// </summary>
    public class DocumentSearchDialog
    {
        readonly Action<string> onDocumentIdEntered;

        public DocumentSearchDialog(Action<string> onDocumentIdEntered)
        {
            this.onDocumentIdEntered = onDocumentIdEntered;
        }

        public void Show(Activity activity, string caption)
        {
            View view = activity.LayoutInflater.Inflate(Resource.Layout.DocumentSearchDialog, null);
            EditText documentId = view.FindViewById<EditText>(Resource.Id.documentSearchId);

            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            builder.SetTitle(caption);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.ok, (sender, args) =>
            {
                // Empty or whitespace-only input closes the dialog without calling back, so the
                // caller is never handed a blank id.
                if (!string.IsNullOrWhiteSpace(documentId.Text))
                {
                    // Spaces around the id are trimmed, so " D-17 " arrives as "D-17".
                    onDocumentIdEntered(documentId.Text.Trim());
                }
            });
            builder.SetNegativeButton(Resource.String.cancel, (sender, args) => { });
            builder.Show();
        }
    }
}
