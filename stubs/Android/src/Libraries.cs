// Stand-in for the HockeyApp crash/metrics registration (does nothing) and the ZXing.Mobile camera scanner (answered at the device).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(global::Android.Content.Context context) { }
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(global::Android.App.Application application) { }
    }
}

namespace HockeyApp.Android.Utils
{
    public static class HockeyLog
    {
        public static int LogLevel { get; set; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; }
    }

    /// <summary>The camera scanner: Scan waits for the code that is answered at the device (null when cancelled).</summary>
    public class MobileBarcodeScanner
    {
        public static void Initialize(global::Android.App.Application application) { }

        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            return global::Android.App.ActivityThread.Current.CameraScan();
        }
    }
}
