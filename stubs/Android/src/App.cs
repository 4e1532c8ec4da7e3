// Stand-in for Android.App: activities, fragments and their manager, the application, dialogs, the activity attribute.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : ContextWrapper
    {
        internal Application() { }

        /// <summary>The application's context, for code that has no activity at hand.</summary>
        public static Context Context { get { return ActivityThread.Current.Application; } }
    }

    public class Activity : ContextWrapper
    {
        internal enum State { None, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal State LifeState;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        /// <summary>Who asked for a result: the activity below and, when it was a fragment, that fragment.</summary>
        internal Activity ResultTo;
        internal Fragment ResultToFragment;
        internal int RequestCode = -1;
        internal readonly List<Action> PendingResults = new List<Action>();
        internal MenuImpl OptionsMenu;
        internal bool OptionsMenuInvalid = true;
        internal readonly FrameLayout Decor;
        string title;

        public Activity()
        {
            Decor = new FrameLayout(this);
            Window = new Window();
            FragmentManager = new FragmentManager(this);
        }

        public Intent Intent { get; internal set; }
        public FragmentManager FragmentManager { get; private set; }
        public Application Application { get { return Host.Application; } }
        public Window Window { get; private set; }
        internal bool IsFinishing { get; set; }
        /// <summary>
        /// Each read gives a new inflater here, unlike Android, which returns the same inflater for
        /// an activity every time.
        /// </summary>
        public virtual LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public virtual MenuInflater MenuInflater { get { return new MenuInflater(this); } }

        public string Title
        {
            get { return title; }
            set { title = value; OnTitleChanged(value); }
        }
        internal virtual void OnTitleChanged(string value) { }

        /// <summary>The focused view when it is in this activity (the last field the user typed into).</summary>
        public View CurrentFocus
        {
            get
            {
                View f = Host.FocusedView;
                return f != null && f.RootView == Decor ? f : null;
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        public virtual void SetContentView(int layoutResID)
        {
            Decor.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Decor, true);
        }
        public virtual void SetContentView(View view)
        {
            Decor.RemoveAllViews();
            Decor.AddView(view);
        }
        public T FindViewById<T>(int id) where T : View { return Decor.FindViewById<T>(id); }
        internal View FindViewById(int id) { return Decor.FindViewById(id); }

        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.FinishActivity(this);
        }
        public void InvalidateOptionsMenu() { OptionsMenuInvalid = true; }
        public void RunOnUiThread(Action action) { Host.Queue.RunOnUiThread(action); }

        /// <summary>Called when the home (up) item is not handled: AppCompat turns it into OnSupportNavigateUp.</summary>
        internal virtual bool OnHomeNotHandled() { return false; }

        // --- driven by the activity thread, in Android's order ---
        internal void PerformCreate()
        {
            Title = Host.LabelOf(GetType());
            // savedInstanceState is always null here, unlike Android, which passes the saved
            // bundle when an activity is recreated after a configuration change or after its
            // process was killed.
            OnCreate(null);
            LifeState = State.Created;
        }
        internal void PerformStart(bool restart)
        {
            if (restart) OnRestart();
            FragmentManager.ExecPendingActions();
            OnStart();
            LifeState = State.Started;
            FragmentManager.MoveTo(FragmentManager.FState.Started);
        }
        internal void PerformResume()
        {
            List<Action> results = new List<Action>(PendingResults);
            PendingResults.Clear();
            foreach (Action r in results) r();
            OnResume();
            LifeState = State.Resumed;
            FragmentManager.MoveTo(FragmentManager.FState.Resumed);
        }
        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
        internal void PerformPause()
        {
            FragmentManager.MoveTo(FragmentManager.FState.Started);
            OnPause();
            LifeState = State.Paused;
        }
        internal void PerformStop()
        {
            FragmentManager.MoveTo(FragmentManager.FState.ActivityCreated);
            OnStop();
            LifeState = State.Stopped;
        }
        internal void PerformDestroy()
        {
            FragmentManager.MoveTo(FragmentManager.FState.None);
            OnDestroy();
            LifeState = State.Destroyed;
        }
        internal void DeliverResult(int requestCode, Result resultCode, Intent data, Fragment fragment)
        {
            if (fragment != null) fragment.OnActivityResult(requestCode, resultCode, data);
            else OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>The options menu: built by the activity and its fragments that have one, rebuilt after InvalidateOptionsMenu.</summary>
        internal MenuImpl GetOptionsMenu()
        {
            if (OptionsMenu == null || OptionsMenuInvalid)
            {
                OptionsMenuInvalid = false;
                var menu = new MenuImpl(this);
                bool show = OnCreateOptionsMenu(menu);
                foreach (Fragment f in FragmentManager.MenuFragments()) f.OnCreateOptionsMenu(menu, MenuInflater);
                OptionsMenu = show ? menu : new MenuImpl(this);
            }
            return OptionsMenu;
        }

        /// <summary>A picked menu item goes to the activity, then to its fragments until one handles it.</summary>
        internal void PerformOptionsItemSelected(IMenuItem item)
        {
            if (OnOptionsItemSelected(item)) return;
            foreach (Fragment f in FragmentManager.MenuFragments())
            {
                if (f.OnOptionsItemSelected(item)) return;
            }
            if (item.ItemId == Android.Resource.Id.Home) OnHomeNotHandled();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal FragmentManager.FState FragmentState;
        internal int ContainerId;
        internal bool MenuWanted;
        internal string Tag;
        internal View View;
        Activity host;

        public Activity Activity { get { return host; } internal set { host = value; } }
        public Context Context { get { return host; } }
        public Bundle Arguments { get; set; }
        public bool RetainInstance { get; set; }
        public Android.Content.Res.Resources Resources { get { return host.Resources; } }

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }

        public string GetString(int resId) { return Resources.GetString(resId); }
        public void SetHasOptionsMenu(bool hasMenu)
        {
            if (MenuWanted != hasMenu && host != null) host.InvalidateOptionsMenu();
            MenuWanted = hasMenu;
        }
        /// <summary>
        /// After the fragment is detached, host is null and this throws NullReferenceException
        /// here, unlike Android, which throws IllegalStateException because the fragment is not
        /// attached to an activity.
        /// </summary>
        public void StartActivity(Intent intent) { host.Host.StartActivity(host, intent, -1, null); }
        public void StartActivityForResult(Intent intent, int requestCode) { host.Host.StartActivity(host, intent, requestCode, this); }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal enum FState { None = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4 }

        readonly Activity host;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        FState state = FState.None;

        internal FragmentManager(Activity host) { this.host = host; }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        public Fragment FindFragmentByTag(string tag)
        {
            // Pending transactions run before the search here, so a fragment committed a moment
            // ago is found; on Android a committed transaction that has not yet run is not found
            // until it executes.
            ExecPendingActions();
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].Tag == tag) return added[i];
            return null;
        }
        public T FindFragmentByTag<T>(string tag) where T : Fragment { return FindFragmentByTag(tag) as T; }

        internal IEnumerable<Fragment> MenuFragments()
        {
            var list = new List<Fragment>();
            foreach (Fragment f in added) if (f.MenuWanted && f.FragmentState >= FState.Created) list.Add(f);
            return list;
        }

        /// <summary>A committed transaction runs on the UI thread after the current message, or when the activity starts.</summary>
        internal void Enqueue(FragmentTransaction t)
        {
            pending.Add(t);
            host.Host.Queue.Post(() => ExecPendingActions());
        }

        internal void ExecPendingActions()
        {
            if (pending.Count == 0 || host.LifeState == Activity.State.None || host.LifeState == Activity.State.Destroyed) return;
            while (pending.Count > 0)
            {
                FragmentTransaction t = pending[0];
                pending.RemoveAt(0);
                foreach (FragmentTransaction.Op op in t.Ops)
                {
                    foreach (Fragment old in added.ToArray())
                    {
                        if (old.ContainerId == op.ContainerId && old != op.Fragment) Remove(old);
                    }
                    Add(op.Fragment, op.ContainerId, op.Tag);
                }
            }
            host.InvalidateOptionsMenu();
        }

        void Add(Fragment f, int containerId, string tag)
        {
            if (added.Contains(f)) return;
            f.ContainerId = containerId;
            if (tag != null) f.Tag = tag;
            added.Add(f);
            Move(f, state);
        }

        void Remove(Fragment f)
        {
            Move(f, FState.None);
            added.Remove(f);
        }

        internal void MoveTo(FState newState)
        {
            state = newState;
            foreach (Fragment f in added.ToArray()) Move(f, newState);
        }

        /// <summary>Brings a fragment up or down to a state, with the lifecycle calls in Android's order.</summary>
        void Move(Fragment f, FState target)
        {
            while (f.FragmentState < target)
            {
                switch (f.FragmentState)
                {
                    case FState.None:
                        f.Activity = host;
                        f.OnAttach(host);
                        f.OnCreate(null);
                        f.FragmentState = FState.Created;
                        break;
                    case FState.Created:
                        var container = host.FindViewById(f.ContainerId) as ViewGroup;
                        if (container == null) throw new ArgumentException("No view found for id 0x" + f.ContainerId.ToString("x") + " for fragment " + f.GetType().Name);
                        View v = f.OnCreateView(host.LayoutInflater, container, null);
                        f.View = v;
                        // A view that already has a parent, such as one inflated with attachToRoot
                        // true, is left where it is here, unlike Android, which throws
                        // IllegalStateException when it adds that view to the container.
                        if (v != null && v.Parent == null) container.AddView(v);
                        f.OnActivityCreated(null);
                        f.FragmentState = FState.ActivityCreated;
                        break;
                    case FState.ActivityCreated:
                        f.OnStart();
                        f.FragmentState = FState.Started;
                        break;
                    case FState.Started:
                        f.OnResume();
                        f.FragmentState = FState.Resumed;
                        break;
                }
            }
            while (f.FragmentState > target)
            {
                switch (f.FragmentState)
                {
                    case FState.Resumed:
                        f.OnPause();
                        f.FragmentState = FState.Started;
                        break;
                    case FState.Started:
                        f.OnStop();
                        f.FragmentState = FState.ActivityCreated;
                        break;
                    case FState.ActivityCreated:
                        f.OnDestroyView();
                        if (f.View != null && f.View.Parent != null) f.View.Parent.RemoveView(f.View);
                        f.View = null;
                        f.FragmentState = FState.Created;
                        break;
                    case FState.Created:
                        f.OnDestroy();
                        f.OnDetach();
                        f.Activity = null;
                        f.FragmentState = FState.None;
                        break;
                }
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal class Op
        {
            public int ContainerId; public Fragment Fragment; public string Tag;
        }

        readonly FragmentManager manager;
        internal readonly List<Op> Ops = new List<Op>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { return Replace(containerViewId, fragment, null); }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add(new Op { ContainerId = containerViewId, Fragment = fragment, Tag = tag });
            return this;
        }

        public int Commit()
        {
            manager.Enqueue(this);
            // Always 0 here, unlike Android, which returns a negative number for a transaction not
            // added to the back stack and the back-stack entry id otherwise; this stub's
            // transaction has no AddToBackStack.
            return 0;
        }
    }

    /// <summary>A window above the activity; while it shows, the user's input goes to it.</summary>
    public class Dialog : Java.Lang.Object
    {
        internal readonly FrameLayout Content;
        internal string TitleText;
        internal bool Cancelable = true;

        public Dialog(Context context)
        {
            Context = context;
            Content = new FrameLayout(context);
        }

        public Context Context { get; private set; }
        internal bool IsShowing { get; private set; }
        /// <summary>True when the dialog waits for the user: it has buttons, items or views to act on.</summary>
        internal virtual bool WaitsForInput { get { return Content.ChildCount > 0; } }

        internal void OnBackPressed() { if (Cancelable) Dismiss(); }

        public void SetCancelable(bool flag) { Cancelable = flag; }
        internal void SetContentView(View view)
        {
            Content.RemoveAllViews();
            if (view != null) Content.AddView(view);
        }

        public void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Context.Host.DialogShown(this);
        }
        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Context.Host.DialogDismissed(this);
        }
    }

    public class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context) : base(context) { }

        internal string MessageText;
        internal override bool WaitsForInput { get { return false; } }

        public void SetTitle(string title) { TitleText = title; }
        public void SetMessage(string message) { MessageText = message; }
    }
}
