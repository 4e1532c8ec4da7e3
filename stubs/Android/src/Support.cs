// Stand-in for the Android support libraries (v4 compat helpers, v7 AppCompat and RecyclerView).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) { return context.Resources.Table.GetColor(id); }
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) { return drawable; }
        public static Android.Graphics.Drawables.Drawable Unwrap(Android.Graphics.Drawables.Drawable drawable) { return drawable; }
        /// <summary>
        /// Tinting does nothing in this stub, unlike the support library, where SetTint applies the
        /// colour to the drawable.
        /// </summary>
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) { }
    }
}

namespace Android.Support.V4.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
    }
}

namespace Android.Support.V7.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);
        public abstract void SetHomeAsUpIndicator(int resId);
    }

    internal class ActionBarImpl : ActionBar
    {
        internal bool HomeAsUp;
        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { HomeAsUp = showHomeAsUp; }
        /// <summary>
        /// The indicator is ignored here, whereas the real action bar shows that drawable as its up
        /// icon.
        /// </summary>
        public override void SetHomeAsUpIndicator(int resId) { }
    }

    public class AppCompatActivity : Activity
    {
        ActionBarImpl actionBar;
        Android.Support.V7.Widget.Toolbar toolbar;

        /// <summary>
        /// This stub always gives an action bar and makes one on first use, while AppCompat gives
        /// null when the activity has no action bar.
        /// </summary>
        public ActionBar SupportActionBar { get { return actionBar ?? (actionBar = new ActionBarImpl()); } }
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

    public class AlertDialog : Dialog
    {
        internal string MessageText;
        internal string[] ItemTexts;
        internal int CheckedItem = -1;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal readonly SortedDictionary<int, Button> Buttons = new SortedDictionary<int, Button>();

        AlertDialog(Context context) : base(context) { }

        internal override bool WaitsForInput { get { return Buttons.Count > 0 || ItemTexts != null || Content.ChildCount > 0; } }

        void AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Context) { Text = text };
            b.SetOnClickListener(new ButtonClick(this, which, handler));
            Buttons[which] = b;
        }

        /// <summary>The user taps an entry of the single-choice list: it is checked, and the dialog stays.</summary>
        internal void ClickItem(int index)
        {
            CheckedItem = index;
            if (ItemHandler != null) ItemHandler(this, new DialogClickEventArgs(index));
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
            bool cancelable = true;
            EventHandler<DialogClickEventArgs> itemHandler;
            View view;
            readonly List<Tuple<int, string, EventHandler<DialogClickEventArgs>>> buttons = new List<Tuple<int, string, EventHandler<DialogClickEventArgs>>>();

            public Builder(Context context) { this.context = context; }

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.Item1 == which);
                buttons.Add(Tuple.Create(which, text, handler));
                return this;
            }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetTitle(int titleId) { return SetTitle(context.GetString(titleId)); }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetMessage(int messageId) { return SetMessage(context.GetString(messageId)); }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-1, context.GetString(textId), handler); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-2, context.GetString(textId), handler); }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-3, context.GetString(textId), handler); }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                this.items = items; this.checkedItem = checkedItem; itemHandler = handler; return this;
            }

            public AlertDialog Show()
            {
                var d = new AlertDialog(context);
                d.TitleText = title;
                d.MessageText = message;
                d.ItemTexts = items;
                d.CheckedItem = checkedItem;
                d.ItemHandler = itemHandler;
                d.SetCancelable(cancelable);
                if (view != null) d.SetContentView(view);
                foreach (var b in buttons) d.AddButton(b.Item1, b.Item2, b.Item3);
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
        public Toolbar(Context context) : base(context) { }
        internal string Title;
    }

    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        internal bool Dirty;

        public RecyclerView(Context context) : base(context) { }

        public bool HasFixedSize { get; set; }

        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; Changed(); }
        /// <summary>
        /// Decorations are dropped here, while RecyclerView draws them and adds their offsets
        /// around the rows.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) { }
        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.Observers.Remove(this);
            this.adapter = adapter;
            if (adapter != null) adapter.Observers.Add(this);
            Changed();
        }

        internal void Changed()
        {
            Dirty = true;
            Context.Host.LayoutRequested();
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
                // This stub makes a new holder for every row and always asks for view type 0,
                // while RecyclerView creates holders only for the rows on screen, recycles them,
                // and asks the adapter for each row's view type.
                ViewHolder h = adapter.OnCreateViewHolder(this, 0);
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

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            /// <summary>The lists showing this adapter bind its rows again at the next layout pass.</summary>
            public void NotifyDataSetChanged() { foreach (RecyclerView r in Observers.ToArray()) r.Changed(); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; AdapterPosition = -1; }
            public View ItemView { get; private set; }
            public int AdapterPosition { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }

    public class SearchView : LinearLayout
    {
        string query = "";
        IOnQueryTextListener listener;

        public SearchView(Context context) : base(context) { }

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        public string Query { get { return query; } }
        internal string QueryHint;
        /// <summary>
        /// Ignored here, while the real SearchView starts collapsed to an icon when this is true.
        /// </summary>
        public void SetIconifiedByDefault(bool iconified) { }
        public void SetOnQueryTextListener(IOnQueryTextListener l) { listener = l; }

        /// <summary>Sets the text; a changed text is told to the listener, and a non-empty submitted one is submitted.</summary>
        public void SetQuery(string newQuery, bool submit)
        {
            newQuery = newQuery ?? "";
            if (newQuery != query)
            {
                query = newQuery;
                if (listener != null) listener.OnQueryTextChange(newQuery);
            }
            if (submit && query.Length > 0) Submit();
        }

        internal void Submit()
        {
            if (listener != null) listener.OnQueryTextSubmit(query);
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        IOnMenuItemClickListener listener;
        internal readonly MenuImpl Menu;
        readonly Context context;

        public PopupMenu(Context context, View anchor) { this.context = context; Anchor = anchor; Menu = new MenuImpl(context); }

        public interface IOnMenuItemClickListener : Android.Runtime.IJavaObject
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        internal View Anchor { get; private set; }
        public void Inflate(int menuRes) { new MenuInflater(context).Inflate(menuRes, Menu); }
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) { listener = l; }
        public void Show() { context.Host.PopupShown(this); }
        internal void Dismiss() { if (context.Host.Popup == this) context.Host.PopupShown(null); }

        /// <summary>The user picks an item: the popup closes and its listener hears of the item.</summary>
        internal void Click(IMenuItem item)
        {
            Dismiss();
            if (listener != null) listener.OnMenuItemClick(item);
        }
    }
}
