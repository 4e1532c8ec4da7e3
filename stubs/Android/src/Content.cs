// Stand-in for Android.Content (Context, Intent, broadcasts, shared preferences) and Android.Content.PM/Res.
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string VibratorService = "vibrator";

        /// <summary>The app process this context belongs to.</summary>
        internal readonly ActivityThread Host = ActivityThread.Current;

        public virtual Resources Resources { get { return Host.Resources; } }
        public virtual ContentResolver ContentResolver { get { return Host.ContentResolver; } }
        public virtual PackageManager PackageManager { get { return Host.PackageManager; } }
        public virtual ApplicationInfo ApplicationInfo { get { return Host.ApplicationInfo; } }

        public string GetString(int resId) { return Resources.GetString(resId); }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case VibratorService: return new Vibrator();
                // Only the input method and vibrator names give a service in this stub; Android
                // also serves others, such as the connectivity or audio service, which give null
                // here.
                default: return null;
            }
        }

        /// <summary>
        /// No flag is checked here; Android throws when an activity is started from a context that
        /// is not an activity and the intent lacks the new-task flag.
        /// </summary>
        public virtual void StartActivity(Intent intent) { Host.StartActivity(this, intent, -1, null); }

        public virtual void SendBroadcast(Intent intent) { Host.SendBroadcast(intent); }
        /// <summary>
        /// Always returns null here; Android returns the first matching sticky broadcast, if there
        /// is one.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Host.RegisterReceiver(this, receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) { Host.UnregisterReceiver(receiver); }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return Host.GetSharedPreferences(name); }
    }

    /// <summary>
    /// Has no base context: calls go straight to the process state held in Context, while Android's
    /// wrapper forwards each call to the base context it was given.
    /// </summary>
    public class ContextWrapper : Context
    {
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver() { }
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        ClearTop = 0x04000000
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        internal Intent(Intent o)
        {
            Action = o.Action; ComponentType = o.ComponentType; Flags = o.Flags; Type = o.Type; Package = o.Package;
            if (o.extras != null) extras = new Bundle(o.extras);
        }

        /// <summary>The activity class this intent names, or null.</summary>
        internal Type ComponentType { get; set; }
        internal string Package { get; set; }
        internal ActivityFlags Flags { get; set; }
        internal string Type { get; set; }
        public string Action { get; private set; }

        /// <summary>A copy of the extras, or null when none were put.</summary>
        public Bundle Extras { get { return extras == null ? null : new Bundle(extras); } }

        public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        Intent Put(string name, object value)
        {
            if (extras == null) extras = new Bundle();
            extras.Put(name, value);
            return this;
        }
        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable value) { return Put(name, value); }
        public Intent PutExtras(Bundle bundle)
        {
            if (bundle == null) return this;
            if (extras == null) extras = new Bundle();
            extras.PutAll(bundle);
            return this;
        }

        public string GetStringExtra(string name) { return extras == null ? null : extras.GetString(name); }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Put(ExtraIntent, target);
            chooser.Put(ExtraTitle, title);
            return chooser;
        }

        public override string ToString()
        {
            return "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Package != null ? "pkg=" + Package + " " : "")
                + (ComponentType != null ? "cmp=" + ComponentType.Name + " " : "") + (Type != null ? "typ=" + Type + " " : "")
                + (extras != null ? "extras=" + extras + " " : "") + "}";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly string action;
        public IntentFilter(string action) { this.action = action; }
        /// <summary>
        /// Only the single action from the constructor is compared; Android's filters can hold
        /// several actions plus categories and data types, and match on all of them.
        /// </summary>
        internal bool HasAction(string a) { return action == a; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; private set; }
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        bool Commit();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        Debuggable = 2,
        HasCode = 4
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public ApplicationInfoFlags Flags;
    }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager() { }

        /// <summary>The launch intent of an installed package, or null; besides the app, only the packages the device installs are there.</summary>
        public virtual Intent GetLaunchIntentForPackage(string packageName)
        {
            ActivityThread host = ActivityThread.Current;
            if (packageName == host.Manifest.Package) return new Intent(Intent.ActionMain).SetClass(host.Application, host.LauncherType);
            if (!host.InstalledPackages.Contains(packageName)) return null;
            Type launcher;
            if (host.InstalledLaunchers.TryGetValue(packageName, out launcher)) return new Intent(Intent.ActionMain) { Package = packageName }.SetClass(host.Application, launcher);
            return new Intent(Intent.ActionMain) { Package = packageName };
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal readonly ResourceTable Table;
        internal Resources(ResourceTable table) { Table = table; }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public string GetString(int id) { return Table.GetString(id); }
    }
}
