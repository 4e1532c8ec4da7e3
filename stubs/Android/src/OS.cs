// Stand-in for Android.OS: Bundle, the main Looper, Vibrator, Environment.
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

        public bool ContainsKey(string key) { return key != null && Map.ContainsKey(key); }
        public void Remove(string key) { if (key != null) Map.Remove(key); }
        public void PutAll(Bundle bundle) { foreach (var kv in bundle.Map) Map[kv.Key] = kv.Value; }

        internal void Put(string key, object value) { Map[key] = value; }
        T GetValue<T>(string key, T defaultValue)
        {
            object v;
            if (key != null && Map.TryGetValue(key, out v) && v is T) return (T)v;
            return defaultValue;
        }

        public void PutBoolean(string key, bool value) { Put(key, value); }

        public string GetString(string key) { return GetValue<string>(key, null); }
        public string GetString(string key, string defaultValue) { return GetValue<string>(key, null) ?? defaultValue; }
        public int GetInt(string key) { return GetValue(key, 0); }
        public bool GetBoolean(string key) { return GetValue(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return GetValue(key, defaultValue); }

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
    }

    public class Vibrator : Java.Lang.Object
    {
        internal Vibrator() { }
        /// <summary>
        /// Does nothing in this stub, whereas Android vibrates the device for the given time.
        /// </summary>
        public void Vibrate(long milliseconds) { }
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";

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
        /// <summary>
        /// Always "mounted" in this stub, whereas Android reports the storage's real state.
        /// </summary>
        public static string ExternalStorageState { get { return MediaMounted; } }
    }
}
