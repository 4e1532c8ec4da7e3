// Stand-in for the Android runtime's main thread: the message loop, the activity stack, dialogs, broadcasts and preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;

[assembly: InternalsVisibleTo("Device")]

namespace Android.OS
{
    /// <summary>
    /// The UI thread's queue. It is idle when nothing is queued, no layout is due, no thread-pool work the
    /// app started is running, and every started async void operation has finished or the screen waits for
    /// the user (a dialog to answer, a popup menu, the camera scanner).
    /// </summary>
    internal sealed class MessageQueue
    {
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly Queue<Action> idleRequests = new Queue<Action>();
        readonly HashSet<int> workers = new HashSet<int>();
        readonly AsyncLocal<object> appMarker;
        int pendingOperations;
        bool quit;
        internal Thread Thread;
        internal Func<bool> WaitingForUser = () => false;
        internal Func<bool> LayoutDue = () => false;
        internal Action Layout = () => { };
        internal Action<Exception> OnError = e => { };

        public MessageQueue()
        {
            appMarker = new AsyncLocal<object>(WorkerContextChanged);
        }

        void WorkerContextChanged(AsyncLocalValueChangedArgs<object> args)
        {
            if (!args.ThreadContextChanged || !Thread.CurrentThread.IsThreadPoolThread) return;
            lock (gate)
            {
                if (args.CurrentValue != null) workers.Add(Thread.CurrentThread.ManagedThreadId);
                else if (workers.Remove(Thread.CurrentThread.ManagedThreadId) && workers.Count == 0) Monitor.PulseAll(gate);
            }
        }

        public void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == Thread) action(); else Post(action);
        }

        internal void OperationStarted() { lock (gate) pendingOperations++; }
        internal void OperationCompleted() { lock (gate) { pendingOperations--; Monitor.PulseAll(gate); } }
        internal void Wake() { lock (gate) Monitor.PulseAll(gate); }

        public void Quit() { lock (gate) { quit = true; Monitor.PulseAll(gate); } }

        /// <summary>Runs the loop on the calling thread until Quit.</summary>
        public void Loop()
        {
            Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(this));
            appMarker.Value = this;
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        if (quit) return;
                        if (queue.Count > 0) next = queue.Dequeue();
                        else if (LayoutDue()) next = Layout;
                        else if (idleRequests.Count > 0 && workers.Count == 0 && (pendingOperations == 0 || WaitingForUser())) next = idleRequests.Dequeue();
                        else Monitor.Wait(gate);
                    }
                }
                // An exception thrown on the UI thread is handed to OnError and the loop goes on;
                // on Android an uncaught exception on the main thread ends the process.
                try { next(); }
                catch (Exception e) { OnError(e); }
            }
        }

        /// <summary>Runs f on the UI thread once it is idle, and returns its result to the calling thread.</summary>
        public T WhenIdle<T>(Func<T> f, TimeSpan timeout)
        {
            if (Thread.CurrentThread == Thread) throw new InvalidOperationException("WhenIdle is called from outside the UI thread");
            T result = default(T);
            Exception error = null;
            bool done = false;
            Action request = () =>
            {
                try { result = f(); } catch (Exception e) { error = e; }
                lock (gate) { done = true; Monitor.PulseAll(gate); }
            };
            lock (gate)
            {
                idleRequests.Enqueue(request);
                Monitor.PulseAll(gate);
                DateTime end = timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
                while (!done)
                {
                    if (end == DateTime.MaxValue) { Monitor.Wait(gate); continue; }
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                    {
                        throw new TimeoutException("The app did not become idle within " + timeout + ": " + queue.Count + " queued, "
                            + workers.Count + " worker threads running, " + pendingOperations + " async operations pending");
                    }
                    Monitor.Wait(gate, left);
                }
            }
            if (error != null) throw new InvalidOperationException(error.Message, error);
            return result;
        }

        class UiSynchronizationContext : SynchronizationContext
        {
            readonly MessageQueue q;
            public UiSynchronizationContext(MessageQueue q) { this.q = q; }
            public override void Post(SendOrPostCallback d, object state) { q.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == q.Thread) { d(state); return; }
                var done = new ManualResetEventSlim();
                Exception error = null;
                q.Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
                if (error != null) throw error;
            }
            public override void OperationStarted() { q.OperationStarted(); }
            public override void OperationCompleted() { q.OperationCompleted(); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}

namespace Android.App
{
    internal class Manifest
    {
        public string Package = "app";
        public string VersionName = "1.0";
        public int VersionCode = 1;
        public string Label;
        public bool Debuggable;

        public static Manifest Load(string appFolder)
        {
            var m = new Manifest();
            string path = Path.Combine(appFolder, "Properties", "AndroidManifest.xml");
            if (!File.Exists(path)) return m;
            XElement root = XDocument.Load(path).Root;
            XNamespace a = ResourceTable.AndroidNs;
            m.Package = (string)root.Attribute("package") ?? m.Package;
            m.VersionName = (string)root.Attribute(a + "versionName") ?? m.VersionName;
            int code;
            if (int.TryParse((string)root.Attribute(a + "versionCode"), out code)) m.VersionCode = code;
            XElement app = root.Element("application");
            if (app != null)
            {
                m.Label = (string)app.Attribute(a + "label");
                m.Debuggable = (string)app.Attribute(a + "debuggable") == "true";
            }
            return m;
        }
    }

    /// <summary>
    /// The app's process on the device: its UI thread, activity stack, open dialogs and popup, toasts, broadcasts,
    /// preferences and the camera scanner. The device starts it with Start and drives it through its members.
    /// </summary>
    public sealed class ActivityThread
    {
        public static ActivityThread Current { get; private set; }

        readonly List<Activity> stack = new List<Activity>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<string> toasts = new List<string>();
        readonly List<Intent> sentIntents = new List<Intent>();
        readonly List<Exception> errors = new List<Exception>();
        readonly List<Tuple<Context, BroadcastReceiver, IntentFilter>> receivers = new List<Tuple<Context, BroadcastReceiver, IntentFilter>>();
        readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();
        TaskCompletionSource<ZXing.Result> camera;
        bool layoutRequested;
        Thread thread;

        internal MessageQueue Queue { get; private set; }
        public Looper Looper { get; private set; }
        public Assembly AppAssembly { get; private set; }
        public string AppFolder { get; private set; }
        public string DataFolder { get; private set; }
        internal Manifest Manifest { get; private set; }
        internal Resources Resources { get; private set; }
        internal Application Application { get; private set; }
        internal ContentResolver ContentResolver { get; private set; }
        internal PackageManager PackageManager { get; private set; }
        internal Type LauncherType { get; private set; }
        internal ApplicationInfo ApplicationInfo
        {
            get
            {
                // Only HasCode and the manifest's debuggable flag are set; Android fills in other
                // flags as well, such as whether backup is allowed.
                var flags = ApplicationInfoFlags.HasCode | (Manifest.Debuggable ? ApplicationInfoFlags.Debuggable : 0);
                return new ApplicationInfo { Flags = flags };
            }
        }
        internal View FocusedView { get; set; }
        internal PopupMenu Popup { get; private set; }
        /// <summary>Packages the device has installed besides the app (their launch intents are not null).</summary>
        public HashSet<string> InstalledPackages { get; private set; }
        /// <summary>The launcher activity of each installed app that the device loaded (see Install).</summary>
        internal Dictionary<string, Type> InstalledLaunchers { get; private set; }

        ActivityThread(Assembly app, string appFolder, string dataFolder)
        {
            AppAssembly = app;
            AppFolder = appFolder;
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            InstalledPackages = new HashSet<string>();
            InstalledLaunchers = new Dictionary<string, Type>();
            Manifest = Manifest.Load(appFolder);
            Resources = new Resources(new ResourceTable(app, appFolder));
            ContentResolver = new ContentResolver();
            PackageManager = new PackageManager();
            Queue = new MessageQueue();
            Looper = new Looper(Queue);
            Queue.WaitingForUser = () => camera != null || Popup != null || dialogs.Exists(d => d.WaitsForInput);
            Queue.LayoutDue = () => layoutRequested;
            Queue.Layout = LayoutPass;
            Queue.OnError = e => { lock (errors) errors.Add(e); };
            LauncherType = app.GetTypes().FirstOrDefault(t =>
            {
                var a = t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault();
                return a != null && a.MainLauncher && typeof(Activity).IsAssignableFrom(t);
            });
        }

        /// <summary>
        /// Starts the app's process: its UI thread, its Application, then its launcher activity. Other apps
        /// (assemblies with Properties/AndroidManifest.xml beside them) are installed first: their package
        /// launches their launcher activity.
        /// </summary>
        public static ActivityThread Start(Assembly app, string appFolder, string dataFolder, params string[] otherApps)
        {
            if (Current != null) Current.Stop();
            var t = new ActivityThread(app, appFolder, dataFolder);
            if (t.LauncherType == null) throw new InvalidOperationException("The app has no activity with [Activity(MainLauncher = true)]");
            foreach (string other in otherApps) t.Install(other);
            // Mono's HttpWebRequest waits on the thread pool, and the app blocks pool threads (polling, network
            // calls): with a pool as small as this machine's cores, a call can wait minutes for a thread.
            int workers, ports;
            ThreadPool.GetMinThreads(out workers, out ports);
            if (workers < 16) ThreadPool.SetMinThreads(16, ports);
            Current = t;
            t.thread = new Thread(t.Queue.Loop) { IsBackground = true, Name = "main" };
            t.thread.Start();
            t.Queue.Post(t.Launch);
            return t;
        }

        void Install(string assemblyPath)
        {
            Assembly other = Assembly.LoadFrom(Path.GetFullPath(assemblyPath));
            string package = Manifest.Load(Path.GetDirectoryName(other.Location)).Package;
            InstalledPackages.Add(package);
            InstalledLaunchers[package] = other.GetTypes().First(x =>
            {
                var a = x.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault();
                return a != null && a.MainLauncher;
            });
        }

        void Launch()
        {
            Application = new Application();
            StartActivity(Application, new Intent(Intent.ActionMain).SetClass(Application, LauncherType), -1, null);
        }

        public void Stop()
        {
            Queue.Quit();
            if (thread != null && thread != Thread.CurrentThread) thread.Join();
            if (Current == this) Current = null;
        }

        /// <summary>Posts an action to the UI thread.</summary>
        public void Post(Action action) { Queue.Post(action); }

        /// <summary>Waits until the app is idle, then runs f on the UI thread and returns its result.</summary>
        public T WhenIdle<T>(Func<T> f, TimeSpan timeout) { return Queue.WhenIdle(f, timeout); }

        // --- state the device reads (on the UI thread) ---
        public Activity TopActivity { get { return stack.Count == 0 ? null : stack[stack.Count - 1]; } }
        public IList<Activity> Activities { get { return stack.ToArray(); } }
        public IList<Dialog> Dialogs { get { return dialogs.ToArray(); } }
        public bool CameraWaiting { get { return camera != null; } }
        public IList<string> TakeToasts() { var t = toasts.ToArray(); toasts.Clear(); return t; }
        public IList<Intent> TakeSentIntents() { var t = sentIntents.ToArray(); sentIntents.Clear(); return t; }
        public IList<Exception> TakeErrors() { lock (errors) { var t = errors.ToArray(); errors.Clear(); return t; } }

        internal void ToastShown(string text) { toasts.Add(text); }
        internal void DialogShown(Dialog d) { dialogs.Remove(d); dialogs.Add(d); }
        internal void DialogDismissed(Dialog d) { dialogs.Remove(d); }
        internal void PopupShown(PopupMenu p) { Popup = p; }
        internal void LayoutRequested() { layoutRequested = true; Queue.Wake(); }

        internal string AndroidId
        {
            get
            {
                string path = Path.Combine(DataFolder, "android_id");
                if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(path).Trim();
            }
        }

        internal string LabelOf(Type activityType)
        {
            var a = activityType.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault();
            string label = a != null && a.Label != null ? a.Label : Manifest.Label;
            return Resources.Table.ResolveText(label);
        }

        void LayoutPass()
        {
            layoutRequested = false;
            var roots = new List<View>();
            foreach (Activity a in stack) roots.Add(a.Decor);
            foreach (Dialog d in dialogs) roots.Add(d.Content);
            foreach (View root in roots) LayoutTree(root);
        }

        static void LayoutTree(View v)
        {
            var r = v as RecyclerView;
            if (r != null && r.Dirty) r.Layout();
            var g = v as ViewGroup;
            if (g == null) return;
            foreach (View c in g.Children.ToArray()) LayoutTree(c);
        }

        // --- activities ---
        internal void StartActivity(Context caller, Intent intent, int requestCode, Fragment fromFragment)
        {
            Type type = intent.ComponentType;
            // An intent without a class is only recorded for the device to read; Android resolves
            // it to a matching app, or throws ActivityNotFoundException when none handles it.
            if (type == null) { sentIntents.Add(intent); return; }
            // Android throws ActivityNotFoundException here, and also for classes the manifest
            // does not declare; this stub refuses only a type that is not an Activity, with
            // InvalidOperationException.
            if (!typeof(Activity).IsAssignableFrom(type)) throw new InvalidOperationException("Unable to find explicit activity class " + type.FullName);
            Activity from = caller as Activity;
            Queue.Post(() => Launch(intent, type, from, requestCode, fromFragment));
        }

        void Launch(Intent intent, Type type, Activity from, int requestCode, Fragment fromFragment)
        {
            Activity top = TopActivity;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int idx = stack.FindLastIndex(x => x.GetType() == type && !x.IsFinishing);
                if (idx >= 0)
                {
                    Activity existing = stack[idx];
                    for (int i = stack.Count - 1; i > idx; i--) Destroy(stack[i]);
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0)
                    {
                        if (existing.LifeState == Activity.State.Resumed) existing.PerformPause();
                        if (existing.LifeState == Activity.State.Stopped) existing.PerformStart(true);
                        existing.PerformNewIntent(intent);
                        existing.PerformResume();
                        return;
                    }
                    Destroy(existing);
                    top = TopActivity;
                }
            }
            else if ((intent.Flags & ActivityFlags.SingleTop) != 0 && top != null && top.GetType() == type && !top.IsFinishing)
            {
                top.PerformPause();
                top.PerformNewIntent(intent);
                top.PerformResume();
                return;
            }
            if (top != null && top.LifeState == Activity.State.Resumed) top.PerformPause();
            var a = (Activity)Activator.CreateInstance(type);
            a.Intent = intent;
            if (requestCode >= 0 && from != null)
            {
                a.ResultTo = from;
                a.ResultToFragment = fromFragment;
                a.RequestCode = requestCode;
            }
            stack.Add(a);
            a.PerformCreate();
            if (!a.IsFinishing)
            {
                a.PerformStart(false);
                a.PerformResume();
            }
            if (top != null && top.LifeState == Activity.State.Paused) top.PerformStop();
        }

        /// <summary>The result of a finishing activity waits for the activity that asked for it, until that one resumes.</summary>
        void QueueResult(Activity a)
        {
            Activity to = a.ResultTo;
            if (to == null || !stack.Contains(to)) return;
            a.ResultTo = null;
            int code = a.RequestCode; Result result = a.ResultCode; Intent data = a.ResultData; Fragment f = a.ResultToFragment;
            to.PendingResults.Add(() => to.DeliverResult(code, result, data, f));
        }

        void Destroy(Activity a)
        {
            QueueResult(a);
            if (a.LifeState == Activity.State.Resumed) a.PerformPause();
            if (a.LifeState == Activity.State.Paused) a.PerformStop();
            stack.Remove(a);
            a.PerformDestroy();
            foreach (Dialog d in dialogs.ToArray()) if (d.Context == a) d.Dismiss();
            if (Popup != null && Popup.Anchor != null && Popup.Anchor.Context == a) Popup = null;
            // Receivers the activity left registered are dropped silently; Android also drops them
            // but logs a leaked-receiver error.
            receivers.RemoveAll(r => r.Item1 == a);
        }

        internal void FinishActivity(Activity a)
        {
            Queue.Post(() =>
            {
                int idx = stack.IndexOf(a);
                if (idx < 0) return;
                bool wasTop = idx == stack.Count - 1;
                if (a.LifeState == Activity.State.Resumed) a.PerformPause();
                stack.RemoveAt(idx);
                QueueResult(a);
                if (wasTop && stack.Count > 0)
                {
                    Activity next = TopActivity;
                    if (next.LifeState == Activity.State.Stopped) next.PerformStart(true);
                    if (next.LifeState != Activity.State.Resumed) next.PerformResume();
                }
                stack.Insert(Math.Min(idx, stack.Count), a);
                Destroy(a);
            });
        }

        /// <summary>The back key: closes the popup, else cancels the top dialog, else goes to the activity.</summary>
        internal void Back()
        {
            if (Popup != null) { Popup.Dismiss(); return; }
            if (dialogs.Count > 0) { dialogs[dialogs.Count - 1].OnBackPressed(); return; }
            if (TopActivity != null) TopActivity.OnBackPressed();
        }

        /// <summary>The action bar's home (up) button.</summary>
        internal void Up()
        {
            Activity top = TopActivity;
            if (top == null) return;
            var item = new MenuItemImpl { ItemId = Android.Resource.Id.Home, Title = "Up" };
            top.PerformOptionsItemSelected(item);
        }

        // --- broadcasts ---
        internal void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            receivers.Add(Tuple.Create(context, receiver, filter));
        }

        internal void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (receivers.RemoveAll(r => r.Item2 == receiver) == 0) throw new ArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>Delivers the intent, on the UI thread, to each registered receiver whose filter names its action.</summary>
        internal void SendBroadcast(Intent intent)
        {
            var copy = new Intent(intent);
            foreach (var r in receivers.ToArray())
            {
                // Only receivers registered at run time are reached, matched by action alone;
                // Android also delivers to receivers declared in the manifest and matches
                // categories and data.
                if (!r.Item3.HasAction(intent.Action)) continue;
                var target = r;
                Queue.Post(() => { if (receivers.Contains(target)) target.Item2.OnReceive(target.Item1, copy); });
            }
        }

        // --- preferences ---
        internal ISharedPreferences GetSharedPreferences(string name)
        {
            lock (preferences)
            {
                SharedPreferences p;
                if (!preferences.TryGetValue(name, out p))
                {
                    p = new SharedPreferences(Path.Combine(DataFolder, "shared_prefs", name + ".xml"));
                    preferences[name] = p;
                }
                return p;
            }
        }

        // --- camera scanner ---
        internal Task<ZXing.Result> CameraScan()
        {
            var tcs = new TaskCompletionSource<ZXing.Result>();
            Queue.RunOnUiThread(() =>
            {
                if (camera != null) camera.TrySetResult(null);
                camera = tcs;
            });
            return tcs.Task;
        }

        /// <summary>The user points the camera at a code (null: the scan is cancelled).</summary>
        internal void AnswerCamera(string code, ZXing.BarcodeFormat format)
        {
            Queue.RunOnUiThread(() =>
            {
                TaskCompletionSource<ZXing.Result> tcs = camera;
                camera = null;
                if (tcs != null) tcs.TrySetResult(code == null ? null : new ZXing.Result(code, null, null, format));
            });
        }
    }

    /// <summary>Shared preferences kept in an XML file, as Android keeps them.</summary>
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (XElement e in XDocument.Load(path).Root.Elements())
            {
                string name = (string)e.Attribute("name");
                string v = (string)e.Attribute("value");
                // Elements of other types, such as Android's float and string set entries, are
                // skipped, so those preferences read as missing.
                switch (e.Name.LocalName)
                {
                    case "string": values[name] = e.Value; break;
                    case "int": values[name] = int.Parse(v); break;
                    case "long": values[name] = long.Parse(v); break;
                    case "boolean": values[name] = bool.Parse(v); break;
                }
            }
        }

        /// <summary>The value, or the default when the key is missing; a value of another type is refused, as Android refuses it.</summary>
        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                object v;
                if (!values.TryGetValue(key, out v)) return defValue;
                if (!(v is T)) throw new InvalidCastException(v.GetType().Name + " cannot be cast to " + typeof(T).Name + " (preference " + key + ")");
                return (T)v;
            }
        }

        public string GetString(string key, string defValue) { return Get(key, defValue); }
        public int GetInt(string key, int defValue) { return Get(key, defValue); }
        public long GetLong(string key, long defValue) { return Get(key, defValue); }
        public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }
        public ISharedPreferencesEditor Edit() { return new Editor(this); }

        void Write(Dictionary<string, object> changes)
        {
            lock (values)
            {
                foreach (var kv in changes) { if (kv.Value == null) values.Remove(kv.Key); else values[kv.Key] = kv.Value; }
                var root = new XElement("map");
                foreach (var kv in values)
                {
                    object v = kv.Value;
                    if (v is string) root.Add(new XElement("string", new XAttribute("name", kv.Key), v));
                    else
                    {
                        string type = v is int ? "int" : v is long ? "long" : "boolean";
                        string text = v is bool ? ((bool)v ? "true" : "false") : v.ToString();
                        root.Add(new XElement(type, new XAttribute("name", kv.Key), new XAttribute("value", text)));
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(path);
            }
        }

        class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
            public ISharedPreferencesEditor PutInt(string key, int value) { return Put(key, value); }
            public ISharedPreferencesEditor PutLong(string key, long value) { return Put(key, value); }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }
            /// <summary>
            /// Always returns true; a failed write throws from Write instead of giving false as
            /// Android's commit does.
            /// </summary>
            public bool Commit() { prefs.Write(changes); changes.Clear(); return true; }
        }
    }
}
