// Stand-in for the Android support libraries (v4 compat helpers, v7 AppCompat and RecyclerView).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) { return context.Resources.GetColor(id); }
        public static Drawable GetDrawable(Context context, int id) { return context.Resources.GetDrawable(id); }
        public static Permission CheckSelfPermission(Context context, string permission) { return Permission.Granted; }
    }

    public class LocalBroadcastManager : Java.Lang.Object
    {
        readonly Context context;
        LocalBroadcastManager(Context context) { this.context = context; }
        public static LocalBroadcastManager GetInstance(Context context) { return new LocalBroadcastManager(context); }
        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { ActivityThread.Current.RegisterReceiver(context, receiver, filter); }
        public void UnregisterReceiver(BroadcastReceiver receiver) { ActivityThread.Current.UnregisterReceiver(receiver); }
        public bool SendBroadcast(Intent intent) { ActivityThread.Current.SendBroadcast(context, intent); return true; }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var granted = new Permission[permissions.Length];
            ActivityThread.Current.Looper.Queue.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, granted));
        }
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) { return false; }
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) { return drawable; }
        public static Android.Graphics.Drawables.Drawable Unwrap(Android.Graphics.Drawables.Drawable drawable) { return drawable; }
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) { }
    }
}

namespace Android.Support.V4.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace Android.Support.V7.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract string Title { get; set; }
        public abstract string Subtitle { get; set; }
        public abstract void SetTitle(int resId);
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);
        public abstract void SetHomeAsUpIndicator(int resId);
        public abstract void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable indicator);
        public abstract void SetDisplayShowHomeEnabled(bool showHome);
        public abstract void SetDisplayShowTitleEnabled(bool showTitle);
        public abstract void SetHomeButtonEnabled(bool enabled);
        public abstract void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d);
        public abstract float Elevation { get; set; }
        public abstract bool IsShowing { get; }
        public abstract void Show();
        public abstract void Hide();
    }

    internal class ActionBarImpl : ActionBar
    {
        readonly AppCompatActivity activity;
        internal bool HomeAsUp;
        bool showing = true;
        public ActionBarImpl(AppCompatActivity activity) { this.activity = activity; }
        public override string Title { get { return activity.Title; } set { activity.Title = value; } }
        public override string Subtitle { get; set; }
        public override void SetTitle(int resId) { activity.Title = activity.GetString(resId); }
        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { HomeAsUp = showHomeAsUp; }
        public override void SetHomeAsUpIndicator(int resId) { }
        public override void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable indicator) { }
        public override void SetDisplayShowHomeEnabled(bool showHome) { }
        public override void SetDisplayShowTitleEnabled(bool showTitle) { }
        public override void SetHomeButtonEnabled(bool enabled) { }
        public override void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public override float Elevation { get; set; }
        public override bool IsShowing { get { return showing; } }
        public override void Show() { showing = true; }
        public override void Hide() { showing = false; }
    }

    public class AppCompatActivity : Activity
    {
        ActionBarImpl actionBar;
        Android.Support.V7.Widget.Toolbar toolbar;

        public ActionBar SupportActionBar { get { return actionBar ?? (actionBar = new ActionBarImpl(this)); } }
        internal bool HomeAsUp { get { return actionBar != null && actionBar.HomeAsUp; } }

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            this.toolbar = toolbar;
            if (toolbar != null) toolbar.Title = Title;
        }
        public void SupportInvalidateOptionsMenu() { InvalidateOptionsMenu(); }
        public virtual bool OnSupportNavigateUp() { return false; }
        internal override bool OnHomeNotHandled() { return HomeAsUp && OnSupportNavigateUp(); }
        internal override void OnTitleChanged(string value) { if (toolbar != null) toolbar.Title = value; }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
    }

    public class AlertDialog : AppCompatDialog
    {
        internal string MessageText;
        internal string[] ItemTexts;
        internal int CheckedItem = -1;
        internal bool SingleChoice;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal readonly SortedDictionary<int, Button> Buttons = new SortedDictionary<int, Button>();
        internal View CustomView;

        protected AlertDialog(Context context) : base(context) { }

        internal override bool WaitsForInput { get { return Buttons.Count > 0 || ItemTexts != null || CustomView != null; } }

        public void SetMessage(string message) { MessageText = message; }
        public void SetView(View view) { CustomView = view; SetContentView(view); }
        public Button GetButton(int whichButton) { Button b; return Buttons.TryGetValue(whichButton, out b) ? b : null; }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) { AddButton(whichButton, text, handler); }

        internal void AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Context) { Text = text, Id = which == -1 ? Android.Resource.Id.Button1 : which == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3 };
            b.SetOnClickListener(new ButtonClick(this, which, handler));
            Buttons[which] = b;
        }

        /// <summary>The user taps an entry of the list.</summary>
        internal void ClickItem(int index)
        {
            if (SingleChoice) CheckedItem = index;
            if (ItemHandler != null) ItemHandler(this, new DialogClickEventArgs(index));
            if (!SingleChoice) Dismiss();
        }

        class ButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            readonly AlertDialog dialog; readonly int which; readonly EventHandler<DialogClickEventArgs> handler;
            public ButtonClick(AlertDialog dialog, int which, EventHandler<DialogClickEventArgs> handler) { this.dialog = dialog; this.which = which; this.handler = handler; }
            public void OnClick(View v)
            {
                if (handler != null) handler(dialog, new DialogClickEventArgs(which));
                dialog.Dismiss();
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;
            string[] items;
            int checkedItem = -1;
            bool singleChoice, cancelable = true;
            EventHandler<DialogClickEventArgs> itemHandler;
            View view;
            int viewLayout;
            readonly List<Tuple<int, string, EventHandler<DialogClickEventArgs>>> buttons = new List<Tuple<int, string, EventHandler<DialogClickEventArgs>>>();
            IDialogInterfaceOnDismissListener dismissListener;
            IDialogInterfaceOnCancelListener cancelListener;

            public Builder(Context context) { this.context = context; }
            public Builder(Context context, int themeResId) { this.context = context; }

            public Context Context { get { return context; } }
            string S(int id) { return context.GetString(id); }
            static EventHandler<DialogClickEventArgs> H(IDialogInterfaceOnClickListener l)
            {
                if (l == null) return null;
                return (s, e) => l.OnClick((IDialogInterface)s, e.Which);
            }
            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.Item1 == which);
                buttons.Add(Tuple.Create(which, text, handler));
                return this;
            }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetTitle(int titleId) { return SetTitle(S(titleId)); }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetMessage(int messageId) { return SetMessage(S(messageId)); }
            public Builder SetIcon(int iconId) { return this; }
            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) { return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetView(int layoutResId) { viewLayout = layoutResId; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-1, text, handler); }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-1, S(textId), handler); }
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) { return Button(-1, S(textId), H(listener)); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-2, text, handler); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-2, S(textId), handler); }
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener) { return Button(-2, S(textId), H(listener)); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-3, text, handler); }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-3, S(textId), handler); }
            public Builder SetNeutralButton(int textId, IDialogInterfaceOnClickListener listener) { return Button(-3, S(textId), H(listener)); }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; singleChoice = false; itemHandler = handler; return this; }
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) { return SetItems(context.Resources.GetStringArray(itemsId), handler); }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                this.items = items; this.checkedItem = checkedItem; singleChoice = true; itemHandler = handler; return this;
            }
            public Builder SetSingleChoiceItems(int itemsId, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                return SetSingleChoiceItems(context.Resources.GetStringArray(itemsId), checkedItem, handler);
            }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; return this; }

            public AlertDialog Create()
            {
                var d = new AlertDialog(context);
                d.TitleText = title;
                d.MessageText = message;
                d.ItemTexts = items;
                d.CheckedItem = checkedItem;
                d.SingleChoice = singleChoice;
                d.ItemHandler = itemHandler;
                d.SetCancelable(cancelable);
                if (viewLayout != 0) view = new LayoutInflater(context).Inflate(viewLayout, null, false);
                if (view != null) d.SetView(view);
                foreach (var b in buttons) d.AddButton(b.Item1, b.Item2, b.Item3);
                if (dismissListener != null) d.SetOnDismissListener(dismissListener);
                if (cancelListener != null) d.SetOnCancelListener(cancelListener);
                return d;
            }

            public AlertDialog Show()
            {
                AlertDialog d = Create();
                d.Show();
                return d;
            }
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        View.IOnClickListener navigationListener;
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context) { }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public void SetTitle(int resId) { Title = Context.GetString(resId); }
        public void SetTitleTextColor(Color color) { }
        public void SetNavigationIcon(int resId) { }
        public void SetNavigationIcon(Android.Graphics.Drawables.Drawable icon) { }
        public void SetNavigationOnClickListener(View.IOnClickListener listener) { navigationListener = listener; }
        public void InflateMenu(int resId) { }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context) { }
        public float CardElevation { get; set; }
        public float Radius { get; set; }
        public void SetCardBackgroundColor(Color color) { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int Vertical = 1;
        public const int Horizontal = 0;

        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        internal bool Dirty;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context) { }

        public bool HasFixedSize { get; set; }
        public bool NestedScrollingEnabled { get; set; }

        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; }
        public LayoutManager GetLayoutManager() { return layoutManager; }
        public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); }
        public void RemoveItemDecoration(ItemDecoration decor) { decorations.Remove(decor); }
        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.Observers.Remove(this);
            this.adapter = adapter;
            if (adapter != null) adapter.Observers.Add(this);
            Changed();
        }
        public Adapter GetAdapter() { return adapter; }
        public void ScrollToPosition(int position) { }
        public void SmoothScrollToPosition(int position) { }
        public int GetChildAdapterPosition(View child)
        {
            ViewHolder h = GetChildViewHolder(child);
            return h == null ? NoPosition : h.AdapterPosition;
        }
        public ViewHolder GetChildViewHolder(View child) { return holders.Find(h => h.ItemView == child); }
        public ViewHolder FindViewHolderForAdapterPosition(int position) { return holders.Find(h => h.AdapterPosition == position); }

        internal void Changed()
        {
            Dirty = true;
            ActivityThread.Current.LayoutRequested();
        }

        /// <summary>The layout pass: every row of the adapter is created and bound.</summary>
        internal void Layout()
        {
            Dirty = false;
            RemoveAllViews();
            holders.Clear();
            if (adapter == null || layoutManager == null) return;
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                ViewHolder h = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                h.ItemViewType = adapter.GetItemViewType(i);
                h.AdapterPosition = i;
                adapter.OnBindViewHolder(h, i);
                holders.Add(h);
                if (h.ItemView.Parent != null) h.ItemView.Parent.RemoveView(h.ItemView);
                AddView(h.ItemView);
            }
        }

        internal IList<ViewHolder> Holders { get { return holders; } }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) { return 0; }
            public virtual long GetItemId(int position) { return NoPosition; }
            public bool HasStableIds { get; set; }

            void Notify() { foreach (RecyclerView r in Observers.ToArray()) r.Changed(); }
            public void NotifyDataSetChanged() { Notify(); }
            public void NotifyItemChanged(int position) { Notify(); }
            public void NotifyItemInserted(int position) { Notify(); }
            public void NotifyItemRemoved(int position) { Notify(); }
            public void NotifyItemMoved(int fromPosition, int toPosition) { Notify(); }
            public void NotifyItemRangeChanged(int positionStart, int itemCount) { Notify(); }
            public void NotifyItemRangeInserted(int positionStart, int itemCount) { Notify(); }
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) { Notify(); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; AdapterPosition = NoPosition; }
            protected ViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
            public View ItemView { get; private set; }
            public int AdapterPosition { get; internal set; }
            public int LayoutPosition { get { return AdapterPosition; } }
            public int Position { get { return AdapterPosition; } }
            public int ItemViewType { get; internal set; }
            public bool IsRecyclable { get; set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public const int Horizontal = 0;
        public LinearLayoutManager(Context context) { Orientation = Vertical; }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        public int Orientation { get; set; }
        public int FindFirstVisibleItemPosition() { return 0; }
        public void ScrollToPositionWithOffset(int position, int offset) { }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1;
        public const int Horizontal = 0;
        public DividerItemDecoration(Context context, int orientation) { }
        public void SetDrawable(Android.Graphics.Drawables.Drawable drawable) { }
    }

    public class SearchView : LinearLayout
    {
        string query = "";
        IOnQueryTextListener listener;

        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context) { }

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; private set; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; private set; }
        }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        public string Query { get { return query; } }
        public string QueryHint { get; set; }
        public bool Iconified { get; set; }
        public bool SubmitButtonEnabled { get; set; }
        public void SetIconifiedByDefault(bool iconified) { Iconified = iconified; }
        public void SetQueryHint(string hint) { QueryHint = hint; }
        public void SetSubmitButtonEnabled(bool enabled) { SubmitButtonEnabled = enabled; }
        public void SetOnQueryTextListener(IOnQueryTextListener l) { listener = l; }
        public void OnActionViewExpanded() { Iconified = false; }
        public void OnActionViewCollapsed() { Iconified = true; }

        /// <summary>Sets the text; a changed text is told to the listener, and a non-empty submitted one is submitted.</summary>
        public void SetQuery(string newQuery, bool submit)
        {
            newQuery = newQuery ?? "";
            if (newQuery != query)
            {
                query = newQuery;
                if (listener != null) listener.OnQueryTextChange(newQuery);
                if (QueryTextChange != null) QueryTextChange(this, new QueryTextChangeEventArgs(true, newQuery));
            }
            if (submit && query.Length > 0) Submit();
        }

        internal void Submit()
        {
            bool handled = false;
            if (listener != null) handled = listener.OnQueryTextSubmit(query);
            if (!handled && QueryTextSubmit != null) QueryTextSubmit(this, new QueryTextSubmitEventArgs(true, query));
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        IOnMenuItemClickListener listener;
        readonly Context context;

        public PopupMenu(Context context, View anchor) { this.context = context; Anchor = anchor; Menu = new MenuImpl(context); }
        public PopupMenu(Context context, View anchor, int gravity) : this(context, anchor) { }

        public interface IOnMenuItemClickListener : Android.Runtime.IJavaObject
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; private set; }
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler DismissEvent;

        internal View Anchor { get; private set; }
        public IMenu Menu { get; private set; }
        public MenuInflater MenuInflater { get { return new MenuInflater(context); } }
        public void Inflate(int menuRes) { MenuInflater.Inflate(menuRes, Menu); }
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) { listener = l; }
        public void Show() { ActivityThread.Current.PopupShown(this); }
        public void Dismiss()
        {
            if (ActivityThread.Current.Popup != this) return;
            ActivityThread.Current.PopupShown(null);
            if (DismissEvent != null) DismissEvent(this, EventArgs.Empty);
        }

        internal void Click(IMenuItem item)
        {
            Dismiss();
            bool handled = false;
            if (listener != null) handled = listener.OnMenuItemClick(item);
            if (!handled && MenuItemClick != null) MenuItemClick(this, new MenuItemClickEventArgs(true, item));
        }
    }
}
