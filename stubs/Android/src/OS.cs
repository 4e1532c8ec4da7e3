// Stand-in for Android.OS: Bundle, Looper/Handler (the one UI thread), Vibrator, Environment, Build.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.OS
{
    public interface IBinder { }

    public interface IParcelable : Android.Runtime.IJavaObject { }

    internal class WindowToken : IBinder { }

    /// <summary>A typed key/value map; missing keys give the Android defaults.</summary>
    public class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }

        public static readonly Bundle Empty = new Bundle();

        public bool IsEmpty { get { return Map.Count == 0; } }
        public int Size() { return Map.Count; }
        public ICollection<string> KeySet() { return new List<string>(Map.Keys); }
        public bool ContainsKey(string key) { return key != null && Map.ContainsKey(key); }
        public void Remove(string key) { if (key != null) Map.Remove(key); }
        public void Clear() { Map.Clear(); }
        public void PutAll(Bundle bundle) { foreach (var kv in bundle.Map) Map[kv.Key] = kv.Value; }

        internal void Put(string key, object value) { Map[key] = value; }
        T GetValue<T>(string key, T defaultValue)
        {
            object v;
            if (key != null && Map.TryGetValue(key, out v) && v is T) return (T)v;
            return defaultValue;
        }

        public Java.Lang.Object Get(string key) { object v; return key != null && Map.TryGetValue(key, out v) ? Java.Lang.Object.Box(v) : null; }

        public void PutString(string key, string value) { Put(key, value); }
        public void PutInt(string key, int value) { Put(key, value); }
        public void PutLong(string key, long value) { Put(key, value); }
        public void PutBoolean(string key, bool value) { Put(key, value); }
        public void PutDouble(string key, double value) { Put(key, value); }
        public void PutFloat(string key, float value) { Put(key, value); }
        public void PutStringArray(string key, string[] value) { Put(key, value); }
        public void PutIntArray(string key, int[] value) { Put(key, value); }
        public void PutStringArrayList(string key, IList<string> value) { Put(key, value == null ? null : new List<string>(value)); }
        public void PutBundle(string key, Bundle value) { Put(key, value); }
        public void PutParcelable(string key, IParcelable value) { Put(key, value); }

        public string GetString(string key) { return GetValue<string>(key, null); }
        public string GetString(string key, string defaultValue) { return GetValue<string>(key, null) ?? defaultValue; }
        public int GetInt(string key) { return GetValue(key, 0); }
        public int GetInt(string key, int defaultValue) { return GetValue(key, defaultValue); }
        public long GetLong(string key) { return GetValue(key, 0L); }
        public long GetLong(string key, long defaultValue) { return GetValue(key, defaultValue); }
        public bool GetBoolean(string key) { return GetValue(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return GetValue(key, defaultValue); }
        public double GetDouble(string key) { return GetValue(key, 0.0); }
        public double GetDouble(string key, double defaultValue) { return GetValue(key, defaultValue); }
        public float GetFloat(string key) { return GetValue(key, 0f); }
        public float GetFloat(string key, float defaultValue) { return GetValue(key, defaultValue); }
        public string[] GetStringArray(string key) { return GetValue<string[]>(key, null); }
        public int[] GetIntArray(string key) { return GetValue<int[]>(key, null); }
        public IList<string> GetStringArrayList(string key) { return GetValue<List<string>>(key, null); }
        public Bundle GetBundle(string key) { return GetValue<Bundle>(key, null); }
        public Java.Lang.Object GetParcelable(string key) { return GetValue<Java.Lang.Object>(key, null); }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var kv in Map) parts.Add(kv.Key + "=" + kv.Value);
            return "Bundle[{" + string.Join(", ", parts.ToArray()) + "}]";
        }
    }

    /// <summary>The UI thread's message loop.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        internal readonly MessageQueue Queue;
        internal Looper(MessageQueue queue) { Queue = queue; }

        public static Looper MainLooper { get { return ActivityThread.Current == null ? null : ActivityThread.Current.Looper; } }
        public static Looper MyLooper()
        {
            Looper main = MainLooper;
            return main != null && main.IsCurrentThread ? main : null;
        }
        public System.Threading.Thread Thread { get { return Queue.Thread; } }
        public bool IsCurrentThread { get { return Queue.Thread == System.Threading.Thread.CurrentThread; } }
        public static void Prepare() { }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }
        public Handler(Looper looper) { Looper = looper; }
        public Looper Looper { get; private set; }

        public bool Post(Action action) { Looper.Queue.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable r) { return Post(r.Run); }
        public bool PostDelayed(Action action, long delayMillis) { Looper.Queue.PostDelayed(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { return PostDelayed(r.Run, delayMillis); }
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
    }

    public class Vibrator : Java.Lang.Object
    {
        internal Vibrator() { }
        public bool HasVibrator { get { return true; } }
        public void Vibrate(long milliseconds) { }
        public void Vibrate(long[] pattern, int repeat) { }
        public void Cancel() { }
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string DirectoryDownloads = "Download";
        public const string DirectoryDocuments = "Documents";
        public const string DirectoryPictures = "Pictures";

        /// <summary>The device's shared storage: a folder in the device's data folder.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(ActivityThread.Current.DataFolder, "external");
                System.IO.Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }
        public static string ExternalStorageState { get { return MediaMounted; } }
        public static Java.IO.File DataDirectory { get { return new Java.IO.File(ActivityThread.Current.DataFolder); } }
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var f = new Java.IO.File(ExternalStorageDirectory, type);
            f.Mkdirs();
            return f;
        }
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26
    }

    public static class Build
    {
        public static string Manufacturer { get { return "StandIn"; } }
        public static string Model { get { return "Device"; } }
        public static string Device { get { return "device"; } }
        public static string Brand { get { return "standin"; } }
        public static string Serial { get { return "0000"; } }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.NMr1; } }
            public static string Release { get { return "7.1"; } }
        }
    }
}
