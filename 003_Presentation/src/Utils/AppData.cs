using Android.Content;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;

namespace Presentation.Utils
{
    /// <summary>
    /// What the screens share for the life of the process: the loaded terminal (with its store and
    /// the signed-in staff) and the flags that tell the screens to refresh.
    /// </summary>
    public static class AppData
    {
        /// <summary>
        /// Loaded by the login screen for the saved terminal and store id; Staff is set by login.
        /// </summary>
        public static Terminal Terminal { get; set; }

        /// <summary>
        /// The signed-in staff member's menu, loaded by the menu screen once per login.
        /// </summary>
        public static MenuTree MenuTree { get; set; }

        public static bool DocumentNumberNeedsUpdate { get; set; }

        public static bool WorksheetNumberNeedsUpdate { get; set; }

        public static int DocumentCount { get; set; }

        /// <summary>
        /// Set once the login screen's first replication and licence check have run.
        /// </summary>
        public static bool InitialReplicationDone { get; set; }

        /// <summary>
        /// Drops the cached menu (at logout). The terminal and its staff stay, because the logout
        /// hands the staff id and password on after this call.
        /// </summary>
        public static void Clear()
        {
            MenuTree = null;
        }

        /// <summary>
        /// True for a debug build of the app.
        /// </summary>
        public static bool UseDebugSettings(Context context)
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
