using Android.App;
using Android.Content;

namespace Presentation.Dialogs
{
    /// <summary>
    /// A progress message that stays until the code dismisses it. IsDismissed may be read from any
    /// thread, so background work can stop once the dialog is gone.
    /// </summary>
    public class InventoryProgressDialog
    {
        readonly ProgressDialog dialog;
        volatile bool isDismissed;

        public InventoryProgressDialog(Context context)
        {
            dialog = new ProgressDialog(context);
            dialog.SetCancelable(false);
        }

        public bool IsDismissed
        {
            get { return isDismissed; }
        }

        public void SetMessage(string message)
        {
            dialog.SetMessage(message);
        }

        public void Show()
        {
            isDismissed = false;
            dialog.Show();
        }

        public void Dismiss()
        {
            isDismissed = true;
            dialog.Dismiss();
        }
    }
}
