using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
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
        /// The hardware scanner's broadcast: the code read and its symbology.
        /// </summary>
        public const string ScannerAction = "device.scanner.action.DECODE";
        public const string ScannerDataExtra = "barcode_string";
        public const string ScannerTypeExtra = "barcode_type";

        private static readonly Dictionary<Action<string, BarcodeType>, BroadcastReceiver> scannerReceivers = new Dictionary<Action<string, BarcodeType>, BroadcastReceiver>();

        /// <summary>
        /// Hands each code the hardware scanner reads to onScanned, with its type: EAN128 for a
        /// GS1-128 code, else Barcode, until it is unsubscribed.
        /// </summary>
        public static void SubscribeToScanner(Action<string, BarcodeType> onScanned)
        {
            if (!scannerReceivers.ContainsKey(onScanned))
            {
                ScannerReceiver receiver = new ScannerReceiver(onScanned);
                scannerReceivers[onScanned] = receiver;
                Application.Context.RegisterReceiver(receiver, new IntentFilter(ScannerAction));
            }
        }

        public static void UnsubscribeToScanner(Action<string, BarcodeType> onScanned)
        {
            BroadcastReceiver receiver;
            if (scannerReceivers.TryGetValue(onScanned, out receiver))
            {
                scannerReceivers.Remove(onScanned);
                Application.Context.UnregisterReceiver(receiver);
            }
        }

        private class ScannerReceiver : BroadcastReceiver
        {
            private readonly Action<string, BarcodeType> onScanned;

            public ScannerReceiver(Action<string, BarcodeType> onScanned)
            {
                this.onScanned = onScanned;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                string symbology = (intent.GetStringExtra(ScannerTypeExtra) ?? string.Empty).Replace("-", string.Empty).ToUpperInvariant();
                BarcodeType type = symbology == "EAN128" || symbology == "GS1128" ? BarcodeType.EAN128 : BarcodeType.Barcode;
                onScanned(intent.GetStringExtra(ScannerDataExtra), type);
            }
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
