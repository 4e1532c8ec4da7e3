/*
 * Wraps an AlertDialog.Builder. Each setter returns this so the calls can be chained. Every button
 * completes one shared TaskCompletionSource with its own result. Show displays the dialog and
 * returns that task, so a caller can await which button was pressed.
 */
using System.Threading.Tasks;
using Android.Content;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Presentation.Dialogs
{
    /// <summary>
    /// An alert whose answer can be awaited: Show completes with the button that was pressed. It
    /// cannot be cancelled with back, so one of its buttons always ends it.
    /// </summary>
    public class InventoryDialog
    {
        public enum PosDialogResult
        {
            Positive,
            Negative,
            Neutral
        }

        readonly AlertDialog.Builder builder;
        /// <summary>
        /// There is one answer per instance. TrySetResult means a second completion is ignored
        /// rather than throwing.
        /// </summary>
        readonly TaskCompletionSource<PosDialogResult> answer = new TaskCompletionSource<PosDialogResult>();

        public InventoryDialog(Context context)
        {
            builder = new AlertDialog.Builder(context);
            // Back and outside taps cannot close the dialog, so a button is the only way to
            // complete the task. The caller must set at least one button.
            builder.SetCancelable(false);
        }

        public InventoryDialog SetMessage(int messageId)
        {
            builder.SetMessage(messageId);
            return this;
        }

        public InventoryDialog SetMessage(string message)
        {
            builder.SetMessage(message);
            return this;
        }

        public InventoryDialog SetPositiveButton(int textId)
        {
            builder.SetPositiveButton(textId, (sender, args) => answer.TrySetResult(PosDialogResult.Positive));
            return this;
        }

        public InventoryDialog SetNegativeButton(int textId)
        {
            builder.SetNegativeButton(textId, (sender, args) => answer.TrySetResult(PosDialogResult.Negative));
            return this;
        }

        public InventoryDialog SetNeutralButton(int textId)
        {
            builder.SetNeutralButton(textId, (sender, args) => answer.TrySetResult(PosDialogResult.Neutral));
            return this;
        }

        public Task<PosDialogResult> Show()
        {
            builder.Show();
            // The same task comes back on every call, so showing the dialog again after an answer
            // returns a task that is already complete.
            return answer.Task;
        }
    }
}
