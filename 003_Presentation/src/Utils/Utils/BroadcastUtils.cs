using Android.Content;

namespace Presentation.Utils.Utils
{
    public static class BroadcastUtils
    {
        /// <summary>
        /// Asks the open screens that observe it (InventoryActivity.AddObserver) to close.
        /// </summary>
        public const string FinishActivityAction = "Com.Melrivik.Omni.Pos.FinishActivity";

        public static void SendBroadcast(Context context, string action)
        {
            context.SendBroadcast(new Intent(action));
        }
    }
}
