// Stand-in for Android.Content (Context, Intent, broadcasts, shared preferences) and Android.Content.PM/Res.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string VibratorService = "vibrator";
        public const string LayoutInflaterService = "layout_inflater";
        public const string AudioService = "audio";
        public const string WindowService = "window";
        public const string ConnectivityService = "connectivity";
        public const string ClipboardService = "clipboard";

        internal static ActivityThread Host { get { return ActivityThread.Current; } }

        public virtual Resources Resources { get { return Host.Resources; } }
        public virtual Context ApplicationContext { get { return Host.Application; } }
        public virtual string PackageName { get { return Host.Manifest.Package; } }
        public virtual ContentResolver ContentResolver { get { return Host.ContentResolver; } }
        public virtual PackageManager PackageManager { get { return Host.PackageManager; } }
        public virtual ApplicationInfo ApplicationInfo { get { return Host.ApplicationInfo; } }
        public virtual Java.IO.File FilesDir { get { return Host.Folder("files"); } }
        public virtual Java.IO.File CacheDir { get { return Host.Folder("cache"); } }
        public virtual Java.IO.File GetExternalFilesDir(string type) { return Host.Folder(type == null ? "external/files" : "external/files/" + type); }

        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }
        public Color GetColor(int id) { return Resources.GetColor(id); }
        public Drawable GetDrawable(int id) { return Resources.GetDrawable(id); }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case VibratorService: return new Vibrator();
                case LayoutInflaterService: return new Android.Views.LayoutInflater(this);
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent) { Host.StartActivity(this, intent, -1, null); }
        public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }

        public virtual void SendBroadcast(Intent intent) { Host.SendBroadcast(this, intent); }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Host.RegisterReceiver(this, receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) { Host.UnregisterReceiver(receiver); }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return Host.GetSharedPreferences(name); }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context context) { }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver() { }
    }

    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWritable = 2,
        MultiProcess = 4,
        Append = 32768
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ForwardResult = 0x02000000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
        ClearTask = 0x00008000
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;
        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent o)
        {
            Action = o.Action; ComponentType = o.ComponentType; Flags = o.Flags; Type = o.Type; Data = o.Data; Package = o.Package;
            if (o.extras != null) extras = new Bundle(o.extras);
            categories.AddRange(o.categories);
        }

        /// <summary>The activity class this intent names, or null.</summary>
        internal Type ComponentType { get; set; }
        public string Action { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        public ICollection<string> Categories { get { return categories; } }

        /// <summary>A copy of the extras, or null when none were put.</summary>
        public Bundle Extras { get { return extras == null ? null : new Bundle(extras); } }

        public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }

        Intent Put(string name, object value)
        {
            if (extras == null) extras = new Bundle();
            extras.Put(name, value);
            return this;
        }
        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, long value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, double value) { return Put(name, value); }
        public Intent PutExtra(string name, float value) { return Put(name, value); }
        public Intent PutExtra(string name, string[] value) { return Put(name, value); }
        public Intent PutExtra(string name, int[] value) { return Put(name, value); }
        public Intent PutExtra(string name, Bundle value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable value) { return Put(name, value); }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { return Put(name, value == null ? null : new List<string>(value)); }
        public Intent PutExtras(Bundle bundle)
        {
            if (bundle == null) return this;
            if (extras == null) extras = new Bundle();
            extras.PutAll(bundle);
            return this;
        }
        public Intent PutExtras(Intent src) { return PutExtras(src.extras); }
        public void RemoveExtra(string name) { if (extras != null) extras.Remove(name); }
        public bool HasExtra(string name) { return extras != null && extras.ContainsKey(name); }

        public string GetStringExtra(string name) { return extras == null ? null : extras.GetString(name); }
        public int GetIntExtra(string name, int defaultValue) { return extras == null ? defaultValue : extras.GetInt(name, defaultValue); }
        public long GetLongExtra(string name, long defaultValue) { return extras == null ? defaultValue : extras.GetLong(name, defaultValue); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return extras == null ? defaultValue : extras.GetBoolean(name, defaultValue); }
        public double GetDoubleExtra(string name, double defaultValue) { return extras == null ? defaultValue : extras.GetDouble(name, defaultValue); }
        public string[] GetStringArrayExtra(string name) { return extras == null ? null : extras.GetStringArray(name); }
        public IList<string> GetStringArrayListExtra(string name) { return extras == null ? null : extras.GetStringArrayList(name); }
        public Bundle GetBundleExtra(string name) { return extras == null ? null : extras.GetBundle(name); }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Put(ExtraIntent, target);
            chooser.Put(ExtraTitle, title);
            return chooser;
        }

        public override string ToString()
        {
            return "Intent { " + (Action != null ? "act=" + Action + " " : "") + (ComponentType != null ? "cmp=" + ComponentType.Name + " " : "")
                + (Type != null ? "typ=" + Type + " " : "") + (extras != null ? "extras=" + extras + " " : "") + "}";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        public void AddAction(string action) { Actions.Add(action); }
        public void AddCategory(string category) { }
        public bool HasAction(string action) { return Actions.Contains(action); }
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; private set; }
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Mcc = 0x1,
        Mnc = 0x2,
        Locale = 0x4,
        Touchscreen = 0x8,
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Navigation = 0x40,
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        LayoutDirection = 0x2000,
        FontScale = 0x40000000
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        SensorPortrait = 7,
        Locked = 14
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        Receivers = 2,
        Services = 4,
        Providers = 8,
        Instrumentation = 16,
        Intents = 32,
        Signatures = 64,
        MetaData = 128
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        System = 1,
        Debuggable = 2,
        HasCode = 4,
        Persistent = 8,
        AllowBackup = 32768
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public ApplicationInfoFlags Flags;
        public string PackageName;
        public string DataDir;
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager() { }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string name) : base(name) { }
        }

        /// <summary>The launch intent of an installed package, or null; only the app itself and the packages the device installs are there.</summary>
        public virtual Intent GetLaunchIntentForPackage(string packageName)
        {
            ActivityThread host = ActivityThread.Current;
            if (packageName == host.Manifest.Package)
            {
                return new Intent(host.Application, host.LauncherType).SetAction(Intent.ActionMain);
            }
            if (!host.InstalledPackages.Contains(packageName)) return null;
            return new Intent(Intent.ActionMain).SetPackage(packageName).AddCategory(Intent.CategoryLauncher);
        }

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            ActivityThread host = ActivityThread.Current;
            if (packageName == host.Manifest.Package)
            {
                return new PackageInfo { PackageName = packageName, VersionName = host.Manifest.VersionName, VersionCode = host.Manifest.VersionCode };
            }
            if (host.InstalledPackages.Contains(packageName)) return new PackageInfo { PackageName = packageName, VersionName = "1.0", VersionCode = 1 };
            throw new NameNotFoundException(packageName);
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal readonly ResourceTable Table;
        internal Resources(ResourceTable table) { Table = table; }

        public class Theme : Java.Lang.Object { }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public string GetString(int id) { return Table.GetString(id); }
        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return Table.FormatJava(Table.GetString(id), formatArgs);
        }
        public string GetText(int id) { return GetString(id); }
        public string[] GetStringArray(int id) { return Table.GetStringArray(id); }
        public Color GetColor(int id) { return new Color(Table.GetColor(id)); }
        public Color GetColor(int id, Theme theme) { return GetColor(id); }
        public Drawable GetDrawable(int id) { return Table.GetDrawable(id); }
        public Drawable GetDrawable(int id, Theme theme) { return GetDrawable(id); }
        public int GetInteger(int id) { return int.Parse(Table.GetValue(id, "integer")); }
        public bool GetBoolean(int id) { return bool.Parse(Table.GetValue(id, "bool")); }
        public float GetDimension(int id) { return Table.GetDimension(id); }
        public int GetDimensionPixelSize(int id) { return (int)Table.GetDimension(id); }
        public int GetIdentifier(string name, string defType, string defPackage) { return Table.GetIdentifier(name, defType); }
        public string GetResourceEntryName(int id) { return Table.NameOf(id); }
        public Android.Util.DisplayMetrics DisplayMetrics { get { return new Android.Util.DisplayMetrics(); } }
    }
}
