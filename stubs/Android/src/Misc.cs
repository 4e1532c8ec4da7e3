// Stand-in for Android.Util, Android.Net, Android.Media, Android.Provider, Android.Preferences and class Android.Resource (android.R).
using System;
using Android.App;
using Android.Content;

namespace Android.Util
{
    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7
    }

    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density = 1f;
        public int DensityDpi = 160;
        public float ScaledDensity = 1f;
        public int WidthPixels = 480;
        public int HeightPixels = 800;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) { return value; }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        public abstract string Path { get; }
        public abstract string Scheme { get; }

        public static Uri FromFile(Java.IO.File file) { return new StringUri("file://" + file.AbsolutePath, "file", file.AbsolutePath); }
        public static Uri Parse(string uriString)
        {
            System.Uri u;
            if (System.Uri.TryCreate(uriString, UriKind.Absolute, out u)) return new StringUri(uriString, u.Scheme, u.AbsolutePath);
            return new StringUri(uriString, null, uriString);
        }

        class StringUri : Uri
        {
            readonly string text, scheme, path;
            public StringUri(string text, string scheme, string path) { this.text = text; this.scheme = scheme; this.path = path; }
            public override string Path { get { return path; } }
            public override string Scheme { get { return scheme; } }
            public override string ToString() { return text; }
        }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        VoiceCall = 0,
        System = 1,
        Ring = 2,
        Music = 3,
        Alarm = 4,
        Notification = 5,
        Dtmf = 8
    }

    public enum Tone
    {
        Dtmf0 = 0,
        Dtmf1 = 1,
        SupBusy = 17,
        SupError = 21,
        PropBeep = 24,
        PropAck = 25,
        PropNack = 26,
        PropPrompt = 27,
        PropBeep2 = 28,
        CdmaPip = 89,
        CdmaAlertCallGuard = 93,
        CdmaAbbrAlert = 97,
        CdmaSoftErrorLite = 90
    }

    /// <summary>Plays nothing: the device has no speaker here.</summary>
    public class ToneGenerator : Java.Lang.Object
    {
        public const int MaxVolume = 100;
        public ToneGenerator(Stream streamType, int volume) { }
        public bool StartTone(Tone toneType) { return true; }
        public bool StartTone(Tone toneType, int durationMs) { return true; }
        public void StopTone() { }
        public void Release() { }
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

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return ActivityThread.Current.GetSharedPreferences(context.PackageName + "_preferences");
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
            public const int Content = 16908290;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int List = 16908298;
            public const int Empty = 16908292;
            public const int Message = 16908299;
            public const int Title = 16908310;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Icon = 16908294;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleListItemSingleChoice = 17367055;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleDropDownItem1Line = 17367050;
        }

        public sealed class String
        {
            public const int Ok = 17039370;
            public const int Cancel = 17039360;
            public const int Yes = 17039379;
            public const int No = 17039369;
        }
    }
}
