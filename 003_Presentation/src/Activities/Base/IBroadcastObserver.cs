using Android.Content;

namespace Presentation.Activities.Base
{
    /// <summary>
    /// A screen part that wants the broadcasts its InventoryActivity receives (see
    /// InventoryActivity.AddObserver).
    /// </summary>
    public interface IBroadcastObserver
    {
        void BroadcastReceived(Intent intent);
    }
}
