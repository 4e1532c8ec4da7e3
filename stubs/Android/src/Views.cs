// Stand-in for Android.Views (views, inflaters, menus, window) and Android.Views.InputMethods.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80
    }

    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent() { }
    }

    public class Window : Java.Lang.Object
    {
        internal Window() { }
        internal WindowManagerFlags Attributes { get; private set; }
        public void AddFlags(WindowManagerFlags flags) { Attributes |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Attributes &= ~flags; }
    }

    public class View : Java.Lang.Object
    {
        internal ViewGroup ParentGroup;
        internal IOnClickListener ClickListener;

        public View(Context context) { Context = context; Enabled = true; }

        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public Context Context { get; private set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; }
        public ViewGroup Parent { get { return ParentGroup; } }
        internal View RootView
        {
            get { View v = this; while (v.ParentGroup != null) v = v.ParentGroup; return v; }
        }
        public IBinder WindowToken { get { return new WindowToken(); } }

        public View FindViewById(int id) { return FindViewTraversal(id); }
        public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }
        internal virtual View FindViewTraversal(int id) { return Id == id ? this : null; }

        public void SetOnClickListener(IOnClickListener l) { ClickListener = l; }

        /// <summary>A tap: the click listener hears of it; false when there is none.</summary>
        internal virtual bool PerformClick()
        {
            if (ClickListener == null) return false;
            ClickListener.OnClick(this);
            return true;
        }

        /// <summary>
        /// This stub always takes focus and returns true, while Android returns false and leaves
        /// focus unchanged when the view cannot take focus.
        /// </summary>
        public bool RequestFocus()
        {
            Context.Host.FocusedView = this;
            return true;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        internal IList<View> Children { get { return children; } }
        internal int ChildCount { get { return children.Count; } }

        public void AddView(View child)
        {
            if (child.ParentGroup != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.ParentGroup = this;
            children.Add(child);
        }
        public void RemoveView(View view)
        {
            if (children.Remove(view)) view.ParentGroup = null;
        }
        public void RemoveAllViews()
        {
            foreach (View v in children) v.ParentGroup = null;
            children.Clear();
        }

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
    }

    /// <summary>Builds views from the app's Resources/layout XML.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return context.Host.Resources.Table.Inflate(context, resource, root, attachToRoot);
        }
    }

    /// <summary>Fills a menu from the app's Resources/menu XML.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        internal MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) { context.Host.Resources.Table.InflateMenu(menuRes, (MenuImpl)menu); }
    }

    public interface IMenu : Android.Runtime.IJavaObject
    {
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
    }

    internal class MenuImpl : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();
        public MenuImpl(Context context) { }

        public void Add(int itemId, int order, string title)
        {
            var item = new MenuItemImpl { ItemId = itemId, Order = order, Title = title };
            int at = Items.Count;
            while (at > 0 && Items[at - 1].Order > order) at--;
            Items.Insert(at, item);
        }
    }

    internal class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        internal int Order;
        internal string Title;
        public override string ToString() { return Title; }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Unspecified = 0,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
        /// <summary>
        /// Nothing is hidden here and the result is always true, while Android closes the keyboard
        /// and returns false when the request is not carried out.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { return true; }
    }
}
