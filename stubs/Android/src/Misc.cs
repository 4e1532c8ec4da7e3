// Stand-in for Android.Util, Android.Net, Android.Media, Android.Provider and class Android.Resource (android.R).
using Android.App;
using Android.Content;

namespace Android.Util
{
    public enum LogPriority
    {
        Verbose = 2
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }

        public static Uri FromFile(Java.IO.File file) { return new Uri("file://" + file.AbsolutePath); }
        public override string ToString() { return text; }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    public enum Tone
    {
        CdmaPip = 89,
        CdmaAlertCallGuard = 93
    }

    /// <summary>Plays nothing: the device has no speaker here.</summary>
    public class ToneGenerator : Java.Lang.Object
    {
        public ToneGenerator(Stream streamType, int volume) { }
        public bool StartTone(Tone toneType, int durationMs) { return true; }
    }
}

namespace Android.Provider
{
    public class Settings : Java.Lang.Object
    {
        public class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            /// <summary>The secure setting; the android id is one random id kept in the device's data folder.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? ActivityThread.Current.AndroidId : null;
            }
        }
    }
}

namespace Android
{
    /// <summary>The framework's own resource ids (android.R).</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}
