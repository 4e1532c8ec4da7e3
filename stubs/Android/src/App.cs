// Stand-in for Android.App: activities, fragments and their manager, the application, dialogs, attributes.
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
        FirstUser = 1,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public Type ParentActivity { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; private set; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataMimeType { get; set; }
        public int Priority { get; set; }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

        /// <summary>The application context.</summary>
        public static Context Context { get { return ActivityThread.Current.Application; } }

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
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
        internal Android.Views.MenuImpl OptionsMenu;
        internal bool OptionsMenuInvalid = true;
        internal readonly FrameLayout Decor;
        string title;

        public Activity()
        {
            Decor = new FrameLayout(this);
            Decor.Id = Android.Resource.Id.Content;
            Window = new Window(this);
            FragmentManager = new FragmentManager(this);
        }

        public Intent Intent { get; set; }
        public FragmentManager FragmentManager { get; private set; }
        public Application Application { get { return ActivityThread.Current.Application; } }
        public Window Window { get; private set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get { return LifeState == State.Destroyed; } }
        public virtual LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public virtual MenuInflater MenuInflater { get { return new MenuInflater(this); } }
        public ScreenOrientation RequestedOrientation { get; set; }

        public string Title
        {
            get { return title; }
            set { title = value; OnTitleChanged(value); }
        }
        public void SetTitle(int titleId) { Title = GetString(titleId); }
        internal virtual void OnTitleChanged(string value) { }

        public View CurrentFocus
        {
            get
            {
                View f = ActivityThread.Current.FocusedView;
                return f != null && f.RootView == Decor ? f : null;
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed()
        {
            if (FragmentManager.PopBackStackImmediate()) return;
            Finish();
        }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnPrepareOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e) { return false; }
        public virtual bool OnKeyUp([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e) { return false; }
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }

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
        public virtual View FindViewById(int id) { return Decor.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return Decor.FindViewById<T>(id); }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            ActivityThread.Current.StartActivity(this, intent, requestCode, null);
        }
        public void SetResult(Result resultCode) { SetResult(resultCode, null); }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            ActivityThread.Current.FinishActivity(this);
        }
        public void InvalidateOptionsMenu() { OptionsMenuInvalid = true; }
        public void RunOnUiThread(Action action) { ActivityThread.Current.Looper.Queue.RunOnUiThread(action); }
        public void RunOnUiThread(Java.Lang.IRunnable action) { RunOnUiThread(action.Run); }

        /// <summary>Called when the home (up) item is not handled: AppCompat turns it into OnSupportNavigateUp.</summary>
        internal virtual bool OnHomeNotHandled() { return false; }

        // --- driven by the activity thread, in Android's order ---
        internal void PerformCreate()
        {
            Title = ActivityThread.Current.LabelOf(GetType());
            OnCreate(null);
            LifeState = State.Created;
            OnPostCreate(null);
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
            OnPostResume();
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

        internal Android.Views.MenuImpl GetOptionsMenu()
        {
            if (OptionsMenu == null || OptionsMenuInvalid)
            {
                OptionsMenuInvalid = false;
                var menu = new Android.Views.MenuImpl(this);
                bool show = OnCreateOptionsMenu(menu);
                foreach (Fragment f in FragmentManager.MenuFragments()) f.OnCreateOptionsMenu(menu, MenuInflater);
                OptionsMenu = show ? menu : new Android.Views.MenuImpl(this);
            }
            OnPrepareOptionsMenu(OptionsMenu);
            foreach (Fragment f in FragmentManager.MenuFragments()) f.OnPrepareOptionsMenu(OptionsMenu);
            return OptionsMenu;
        }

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
        internal Activity Host;

        public Fragment() { }
        public Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

        public Activity Activity { get { return Host; } }
        public Context Context { get { return Host; } }
        public Bundle Arguments { get; set; }
        public bool RetainInstance { get; set; }
        public string Tag { get; internal set; }
        public int Id { get { return ContainerId; } }
        public View View { get; internal set; }
        public FragmentManager FragmentManager { get { return Host == null ? null : Host.FragmentManager; } }
        public Android.Content.Res.Resources Resources { get { return ActivityThread.Current.Resources; } }
        public bool IsAdded { get { return Host != null; } }
        public bool IsResumed { get { return FragmentState == FragmentManager.FState.Resumed; } }
        public bool IsVisible { get { return IsAdded && View != null && View.Visibility == ViewStates.Visible; } }
        public bool IsDetached { get { return false; } }
        public bool IsRemoving { get; internal set; }
        public bool HasOptionsMenu { get { return MenuWanted; } }
        public bool UserVisibleHint { get; set; }

        public virtual void OnAttach(Context context) { }
        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }

        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }
        public void SetHasOptionsMenu(bool hasMenu)
        {
            if (MenuWanted != hasMenu && Host != null) Host.InvalidateOptionsMenu();
            MenuWanted = hasMenu;
        }
        public void StartActivity(Intent intent) { ActivityThread.Current.StartActivity(Host, intent, -1, null); }
        public void StartActivityForResult(Intent intent, int requestCode) { ActivityThread.Current.StartActivity(Host, intent, requestCode, this); }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal enum FState { None = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4 }

        readonly Activity host;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        FState state = FState.None;

        internal FragmentManager(Activity host) { this.host = host; }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        public Fragment FindFragmentByTag(string tag)
        {
            ExecPendingActions();
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].Tag == tag) return added[i];
            return null;
        }
        public T FindFragmentByTag<T>(string tag) where T : Fragment { return FindFragmentByTag(tag) as T; }
        public Fragment FindFragmentById(int id)
        {
            ExecPendingActions();
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].ContainerId == id) return added[i];
            return null;
        }
        public T FindFragmentById<T>(int id) where T : Fragment { return FindFragmentById(id) as T; }
        public bool ExecutePendingTransactions() { return ExecPendingActions(); }
        public int BackStackEntryCount { get { return backStack.Count; } }
        public IList<Fragment> Fragments { get { return new List<Fragment>(added); } }
        public void PopBackStack() { ActivityThread.Current.Looper.Queue.Post(() => PopBackStackImmediate()); }
        public bool PopBackStackImmediate()
        {
            ExecPendingActions();
            if (backStack.Count == 0) return false;
            FragmentTransaction t = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            for (int i = t.Ops.Count - 1; i >= 0; i--)
            {
                FragmentTransaction.Op op = t.Ops[i];
                if (op.Fragment != null) Remove(op.Fragment);
                foreach (Fragment old in op.Removed) Add(old, old.ContainerId, old.Tag);
            }
            host.InvalidateOptionsMenu();
            return true;
        }

        internal IEnumerable<Fragment> MenuFragments()
        {
            var list = new List<Fragment>();
            foreach (Fragment f in added) if (f.MenuWanted && f.FragmentState >= FState.Created) list.Add(f);
            return list;
        }

        internal void Enqueue(FragmentTransaction t)
        {
            pending.Add(t);
            ActivityThread.Current.Looper.Queue.Post(() => ExecPendingActions());
        }

        internal bool ExecPendingActions()
        {
            if (pending.Count == 0 || host.LifeState == Activity.State.None || host.LifeState == Activity.State.Destroyed) return false;
            while (pending.Count > 0)
            {
                FragmentTransaction t = pending[0];
                pending.RemoveAt(0);
                foreach (FragmentTransaction.Op op in t.Ops)
                {
                    switch (op.Kind)
                    {
                        case FragmentTransaction.OpKind.Replace:
                            foreach (Fragment old in added.ToArray())
                            {
                                if (old.ContainerId == op.ContainerId && old != op.Fragment) { op.Removed.Add(old); Remove(old); }
                            }
                            Add(op.Fragment, op.ContainerId, op.Tag);
                            break;
                        case FragmentTransaction.OpKind.Add:
                            Add(op.Fragment, op.ContainerId, op.Tag);
                            break;
                        case FragmentTransaction.OpKind.Remove:
                            Remove(op.Fragment);
                            break;
                        case FragmentTransaction.OpKind.Show:
                            if (op.Fragment.View != null) op.Fragment.View.Visibility = ViewStates.Visible;
                            op.Fragment.OnHiddenChanged(false);
                            break;
                        case FragmentTransaction.OpKind.Hide:
                            if (op.Fragment.View != null) op.Fragment.View.Visibility = ViewStates.Gone;
                            op.Fragment.OnHiddenChanged(true);
                            break;
                    }
                }
                if (t.BackStack) backStack.Add(t);
            }
            host.InvalidateOptionsMenu();
            return true;
        }

        void Add(Fragment f, int containerId, string tag)
        {
            if (added.Contains(f)) return;
            f.ContainerId = containerId;
            if (tag != null) f.Tag = tag;
            f.IsRemoving = false;
            added.Add(f);
            Move(f, state);
        }

        void Remove(Fragment f)
        {
            if (!added.Contains(f)) return;
            f.IsRemoving = true;
            Move(f, FState.None);
            added.Remove(f);
        }

        internal void MoveTo(FState newState)
        {
            state = newState;
            foreach (Fragment f in added.ToArray()) Move(f, newState);
        }

        void Move(Fragment f, FState target)
        {
            while (f.FragmentState < target)
            {
                switch (f.FragmentState)
                {
                    case FState.None:
                        f.Host = host;
                        f.OnAttach((Context)host);
                        f.OnAttach(host);
                        f.OnCreate(null);
                        f.FragmentState = FState.Created;
                        break;
                    case FState.Created:
                        ViewGroup container = null;
                        if (f.ContainerId != 0)
                        {
                            container = host.FindViewById(f.ContainerId) as ViewGroup;
                            if (container == null) throw new ArgumentException("No view found for id 0x" + f.ContainerId.ToString("x") + " for fragment " + f.GetType().Name);
                        }
                        View v = f.OnCreateView(host.LayoutInflater, container, null);
                        f.View = v;
                        if (v != null)
                        {
                            if (container != null && v.Parent == null) container.AddView(v);
                            f.OnViewCreated(v, null);
                        }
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
                        f.Host = null;
                        f.FragmentState = FState.None;
                        break;
                }
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal enum OpKind { Add, Replace, Remove, Show, Hide }
        internal class Op
        {
            public OpKind Kind; public int ContainerId; public Fragment Fragment; public string Tag;
            public readonly List<Fragment> Removed = new List<Fragment>();
        }

        readonly FragmentManager manager;
        internal readonly List<Op> Ops = new List<Op>();
        internal bool BackStack;
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        FragmentTransaction With(OpKind kind, int containerId, Fragment f, string tag)
        {
            Ops.Add(new Op { Kind = kind, ContainerId = containerId, Fragment = f, Tag = tag });
            return this;
        }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) { return With(OpKind.Add, containerViewId, fragment, null); }
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { return With(OpKind.Add, containerViewId, fragment, tag); }
        public FragmentTransaction Add(Fragment fragment, string tag) { return With(OpKind.Add, 0, fragment, tag); }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { return With(OpKind.Replace, containerViewId, fragment, null); }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { return With(OpKind.Replace, containerViewId, fragment, tag); }
        public FragmentTransaction Remove(Fragment fragment) { return With(OpKind.Remove, 0, fragment, null); }
        public FragmentTransaction Show(Fragment fragment) { return With(OpKind.Show, 0, fragment, null); }
        public FragmentTransaction Hide(Fragment fragment) { return With(OpKind.Hide, 0, fragment, null); }
        public FragmentTransaction AddToBackStack(string name) { BackStack = true; return this; }
        public FragmentTransaction SetCustomAnimations(int enter, int exit) { return this; }
        public FragmentTransaction SetTransition(int transit) { return this; }

        public int Commit()
        {
            if (committed) throw new InvalidOperationException("commit already called");
            committed = true;
            manager.Enqueue(this);
            return manager.BackStackEntryCount;
        }
        public int CommitAllowingStateLoss() { return Commit(); }
        public void CommitNow() { Commit(); manager.ExecPendingActions(); }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal readonly FrameLayout Content;
        bool created;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;

        public Dialog(Context context)
        {
            Context = context;
            Content = new FrameLayout(context);
            Window = new Window(context);
            Cancelable = true;
        }

        public Context Context { get; private set; }
        public Window Window { get; private set; }
        public bool IsShowing { get; private set; }
        internal string TitleText;
        internal bool Cancelable;
        /// <summary>True when the dialog waits for the user: it has buttons, items or views to act on.</summary>
        internal virtual bool WaitsForInput { get { return Content.ChildCount > 0; } }

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }

        public virtual void SetTitle(string title) { TitleText = title; }
        public virtual void SetTitle(int titleId) { TitleText = Context.GetString(titleId); }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            new LayoutInflater(Context).Inflate(layoutResID, Content, true);
        }
        public virtual void SetContentView(View view)
        {
            Content.RemoveAllViews();
            if (view != null) Content.AddView(view);
        }
        public View FindViewById(int id) { return Content.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return Content.FindViewById<T>(id); }
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; }
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; }

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            IsShowing = true;
            ActivityThread.Current.DialogShown(this);
            OnStart();
            if (ShowEvent != null) ShowEvent(this, EventArgs.Empty);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            ActivityThread.Current.DialogDismissed(this);
            OnStop();
            if (dismissListener != null) dismissListener.OnDismiss(this);
            if (DismissEvent != null) DismissEvent(this, EventArgs.Empty);
        }
        public virtual void Cancel()
        {
            if (cancelListener != null) cancelListener.OnCancel(this);
            if (CancelEvent != null) CancelEvent(this, EventArgs.Empty);
            Dismiss();
        }
        public void Hide() { Dismiss(); }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1
    }

    public class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context) : base(context) { Indeterminate = true; }

        internal string MessageText;
        internal override bool WaitsForInput { get { return false; } }

        public bool Indeterminate { get; set; }
        public int Max { get; set; }
        public int Progress { get; set; }
        public void SetMessage(string message) { MessageText = message; }
        public void SetProgressStyle(ProgressDialogStyle style) { }

        public static ProgressDialog Show(Context context, string title, string message) { return Show(context, title, message, true); }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var d = new ProgressDialog(context);
            d.SetTitle(title);
            d.SetMessage(message);
            d.Indeterminate = indeterminate;
            d.Show();
            return d;
        }
    }
}
