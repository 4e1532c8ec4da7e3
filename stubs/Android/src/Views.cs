// Stand-in for Android.Views (views, inflaters, menus, keys, window) and Android.Views.InputMethods.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613
    }

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Fullscreen = 0x400,
        Secure = 0x2000
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
        DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23,
        Tab = 61,
        Space = 62,
        Enter = 66,
        Del = 67,
        Menu = 82,
        Escape = 111,
        F1 = 131
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; private set; }
        public Keycode KeyCode { get; private set; }
        public int RepeatCount { get { return 0; } }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { Context = context; }
        public Context Context { get; private set; }
        public WindowManagerFlags Attributes { get; private set; }
        public void AddFlags(WindowManagerFlags flags) { Attributes |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Attributes &= ~flags; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Attributes = (Attributes & ~mask) | (flags & mask); }
        public void SetSoftInputMode(SoftInput mode) { }
        public void SetStatusBarColor(Color color) { }
        public View DecorView { get { Activity a = Context as Activity; return a != null ? a.Decor : null; } }
    }

    public class View : Java.Lang.Object
    {
        internal ViewGroup ParentGroup;
        internal IOnClickListener ClickListener;
        internal IOnLongClickListener LongClickListener;
        Dictionary<int, Java.Lang.Object> tags;
        bool enabled = true;

        public View(Context context) { Context = context; Focusable = true; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { Focusable = true; }

        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : Android.Runtime.IJavaObject
        {
            bool OnLongClick(View v);
        }

        public interface IOnFocusChangeListener : Android.Runtime.IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; private set; }
        }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Context Context { get; private set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get { return enabled; } set { enabled = value; } }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public float Alpha { get; set; }
        public float Elevation { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int Width { get { return 0; } }
        public int Height { get { return 0; } }
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.ParentGroup) if (v.Visibility != ViewStates.Visible) return false;
                return true;
            }
        }
        public ViewGroup Parent { get { return ParentGroup; } }
        public View RootView
        {
            get { View v = this; while (v.ParentGroup != null) v = v.ParentGroup; return v; }
        }
        public IBinder WindowToken { get { return new WindowToken(); } }
        public bool IsFocused { get { return ActivityThread.Current.FocusedView == this; } }
        public bool HasOnClickListeners { get { return ClickListener != null || Click != null; } }

        public Java.Lang.Object GetTag(int key)
        {
            Java.Lang.Object o;
            return tags != null && tags.TryGetValue(key, out o) ? o : null;
        }
        public void SetTag(int key, Java.Lang.Object tag)
        {
            if (tags == null) tags = new Dictionary<int, Java.Lang.Object>();
            tags[key] = tag;
        }

        public View FindViewById(int id) { return FindViewTraversal(id); }
        public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }
        internal virtual View FindViewTraversal(int id) { return Id == id ? this : null; }
        public View FindViewWithTag(Java.Lang.Object tag) { return FindWithTag(tag); }
        internal virtual View FindWithTag(Java.Lang.Object tag) { return tag != null && tag.Equals(Tag) ? this : null; }

        public void SetOnClickListener(IOnClickListener l) { ClickListener = l; if (l != null) Clickable = true; }
        public void SetOnLongClickListener(IOnLongClickListener l) { LongClickListener = l; }
        public void SetOnFocusChangeListener(IOnFocusChangeListener l) { focusListener = l; }
        IOnFocusChangeListener focusListener;

        public virtual bool PerformClick()
        {
            bool handled = false;
            if (ClickListener != null) { ClickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }
        public virtual bool PerformLongClick()
        {
            bool handled = false;
            if (LongClickListener != null) handled = LongClickListener.OnLongClick(this);
            if (LongClick != null) { var e = new LongClickEventArgs(true); LongClick(this, e); handled |= e.Handled; }
            return handled;
        }

        public bool RequestFocus()
        {
            View old = ActivityThread.Current.FocusedView;
            if (old == this) return true;
            ActivityThread.Current.FocusedView = this;
            if (old != null) old.NotifyFocus(false);
            NotifyFocus(true);
            return true;
        }
        public void ClearFocus()
        {
            if (ActivityThread.Current.FocusedView != this) return;
            ActivityThread.Current.FocusedView = null;
            NotifyFocus(false);
        }
        void NotifyFocus(bool has)
        {
            if (focusListener != null) focusListener.OnFocusChange(this, has);
            if (FocusChange != null) FocusChange(this, new FocusChangeEventArgs(has));
        }

        public bool Post(Action action) { ActivityThread.Current.Looper.Queue.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { ActivityThread.Current.Looper.Queue.PostDelayed(action, delayMillis); return true; }
        public void SetBackgroundColor(Color color) { }
        public void SetBackgroundResource(int resid) { }
        public void SetBackgroundDrawable(Drawable d) { Background = d; }
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumHeight(int h) { }
        public void Invalidate() { }
        public void RequestLayout() { }
        public bool PerformHapticFeedback(int feedbackConstant) { return false; }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }
        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { }
        }

        public int ChildCount { get { return children.Count; } }
        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }
        public int IndexOfChild(View child) { return children.IndexOf(child); }
        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index)
        {
            if (child.ParentGroup != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.ParentGroup = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        public virtual void AddView(View child, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, -1); }
        public virtual void AddView(View child, int width, int height) { AddView(child, new LayoutParams(width, height)); }
        public virtual void RemoveView(View view)
        {
            if (children.Remove(view)) view.ParentGroup = null;
        }
        public virtual void RemoveViewAt(int index) { RemoveView(children[index]); }
        public virtual void RemoveAllViews()
        {
            foreach (View v in children) v.ParentGroup = null;
            children.Clear();
        }

        internal IList<View> Children { get { return children; } }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (View c in children)
            {
                View v = c.FindViewTraversal(id);
                if (v != null) return v;
            }
            return null;
        }
        internal override View FindWithTag(Java.Lang.Object tag)
        {
            View me = base.FindWithTag(tag);
            if (me != null) return me;
            foreach (View c in children)
            {
                View v = c.FindWithTag(tag);
                if (v != null) return v;
            }
            return null;
        }
    }

    /// <summary>Builds views from the app's Resources/layout XML.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }
        public Context Context { get; private set; }

        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return ActivityThread.Current.Resources.Table.Inflate(Context, resource, root, attachToRoot);
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { Context = context; }
        public Context Context { get; private set; }
        public void Inflate(int menuRes, IMenu menu) { ActivityThread.Current.Resources.Table.InflateMenu(menuRes, (MenuImpl)menu); }
    }

    public interface IMenu : Android.Runtime.IJavaObject
    {
        IMenuItem Add(string title);
        IMenuItem Add(int titleRes);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        ISubMenu AddSubMenu(string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        bool HasVisibleItems { get; }
        void Clear();
        void RemoveItem(int id);
        void RemoveGroup(int groupId);
        void SetGroupVisible(int group, bool visible);
        void SetGroupEnabled(int group, bool enabled);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
        ISubMenu SetHeaderTitle(string title);
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool HasSubMenu { get; }
        ISubMenu SubMenu { get; }
        Drawable Icon { get; }
        View ActionView { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(int title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetActionView(View view);
        void SetShowAsAction(ShowAsAction actionEnum);
    }

    internal class CharSequence : Java.Lang.ICharSequence
    {
        readonly string text;
        public CharSequence(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    internal class MenuImpl : Java.Lang.Object, ISubMenu
    {
        internal readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();
        readonly Context context;
        internal MenuItemImpl Owner;
        public MenuImpl(Context context) { this.context = context; }

        public IMenuItem Add(string title) { return Add(0, 0, 0, title); }
        public IMenuItem Add(int titleRes) { return Add(0, 0, 0, titleRes); }
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) { return Add(groupId, itemId, order, context.GetString(titleRes)); }
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemImpl(context) { ItemId = itemId, GroupId = groupId, Order = order, Title = title };
            int at = Items.Count;
            while (at > 0 && Items[at - 1].Order > order) at--;
            Items.Insert(at, item);
            return item;
        }
        public ISubMenu AddSubMenu(string title)
        {
            var item = (MenuItemImpl)Add(title);
            item.Sub = new MenuImpl(context) { Owner = item };
            return item.Sub;
        }
        public IMenuItem FindItem(int id)
        {
            foreach (MenuItemImpl i in Items)
            {
                if (i.ItemId == id) return i;
                if (i.Sub != null) { IMenuItem s = i.Sub.FindItem(id); if (s != null) return s; }
            }
            return null;
        }
        public IMenuItem GetItem(int index) { return Items[index]; }
        public int Size() { return Items.Count; }
        public bool HasVisibleItems { get { return Items.Exists(i => i.IsVisible); } }
        public void Clear() { Items.Clear(); }
        public void RemoveItem(int id) { Items.RemoveAll(i => i.ItemId == id); }
        public void RemoveGroup(int groupId) { Items.RemoveAll(i => i.GroupId == groupId); }
        public void SetGroupVisible(int group, bool visible) { foreach (MenuItemImpl i in Items) if (i.GroupId == group) i.SetVisible(visible); }
        public void SetGroupEnabled(int group, bool enabled) { foreach (MenuItemImpl i in Items) if (i.GroupId == group) i.SetEnabled(enabled); }
        public IMenuItem Item { get { return Owner; } }
        public ISubMenu SetHeaderTitle(string title) { return this; }

        /// <summary>The visible items, submenus flattened after their item.</summary>
        internal List<MenuItemImpl> VisibleItems()
        {
            var list = new List<MenuItemImpl>();
            foreach (MenuItemImpl i in Items)
            {
                if (!i.IsVisible) continue;
                list.Add(i);
                if (i.Sub != null) list.AddRange(i.Sub.VisibleItems());
            }
            return list;
        }
    }

    internal class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        readonly Context context;
        internal MenuImpl Sub;
        internal string Title;
        public MenuItemImpl(Context context) { this.context = context; IsVisible = true; IsEnabled = true; }

        public int ItemId { get; set; }
        public int GroupId { get; set; }
        public int Order { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get { return new CharSequence(Title); } }
        public bool IsVisible { get; private set; }
        public bool IsEnabled { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public bool HasSubMenu { get { return Sub != null; } }
        public ISubMenu SubMenu { get { return Sub; } }
        public Drawable Icon { get; private set; }
        public View ActionView { get; private set; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetTitle(int title) { Title = context.GetString(title); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = context.GetDrawable(iconRes); return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) { }
        public override string ToString() { return Title; }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        ImeNull = 0,
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { return true; }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}
