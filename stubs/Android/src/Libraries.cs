// Stand-in for the HockeyApp crash/metrics registration (does nothing) and the ZXing.Mobile camera scanner (answered at the device).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(global::Android.Content.Context context) { }
        public static void Register(global::Android.Content.Context context, string appIdentifier) { }
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(global::Android.App.Application application) { }
        public static void Register(global::Android.App.Application application, string appIdentifier) { }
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
        public MobileBarcodeScanningOptions() { PossibleFormats = new List<BarcodeFormat>(); }
        public List<BarcodeFormat> PossibleFormats { get; set; }
        public bool? TryHarder { get; set; }
        public bool? AutoRotate { get; set; }
        public bool? UseFrontCameraIfAvailable { get; set; }
        public bool UseNativeScanning { get; set; }
        public int DelayBetweenAnalyzingFrames { get; set; }
        public int InitialDelayBeforeAnalyzingFrames { get; set; }
        public static MobileBarcodeScanningOptions Default { get { return new MobileBarcodeScanningOptions(); } }
    }

    /// <summary>The camera scanner: Scan waits for the code that is answered at the device (null when cancelled).</summary>
    public class MobileBarcodeScanner
    {
        public static void Initialize(global::Android.App.Application application) { }

        public MobileBarcodeScanner() { }
        public MobileBarcodeScanner(global::Android.Content.Context context) { }

        public string TopText { get; set; }
        public string BottomText { get; set; }
        public bool UseCustomOverlay { get; set; }

        public Task<Result> Scan() { return Scan(new MobileBarcodeScanningOptions()); }
        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            return global::Android.App.ActivityThread.Current.CameraScan(options);
        }
        public void Cancel() { global::Android.App.ActivityThread.Current.AnswerCamera(null, BarcodeFormat.QR_CODE); }
    }
}
