// Stand-in for Android.Widget: text, buttons, images, layouts, the spinner and its adapter, toasts.
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0
    }

    public class Toast : Java.Lang.Object
    {
        readonly Context context;
        readonly string text;
        Toast(Context context, string text) { this.context = context; this.text = text; }
        /// <summary>
        /// The duration is ignored here, while Android uses it to decide how long the toast stays
        /// on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(context, text); }
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context, context.GetString(resId)); }
        public void Show() { context.Host.ToastShown(text); }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class TextView : View
    {
        string text = "";
        IOnEditorActionListener editorListener;
        internal readonly Drawable[] Compound = new Drawable[4];
        internal string Hint;
        internal bool Password;
        internal ImeAction ImeOptions;
        internal Color TextColor;

        public TextView(Context context) : base(context) { }

        public interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, [Android.Runtime.GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }
        public void SetTextColor(Color color) { TextColor = color; }
        public Drawable[] GetCompoundDrawables() { return (Drawable[])Compound.Clone(); }
        public void SetOnEditorActionListener(IOnEditorActionListener l) { editorListener = l; }

        /// <summary>The keyboard's action key: the editor action listener hears of it.</summary>
        internal void OnEditorAction(ImeAction actionCode)
        {
            // The listener's result is ignored here, while in Android a false result lets the
            // field do its default action, such as moving focus on Next.
            if (editorListener != null) editorListener.OnEditorAction(this, actionCode, null);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Drawable Drawable { get; internal set; }
    }

    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public class ArrayAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        readonly Context context;
        readonly List<object> items = new List<object>();

        public ArrayAdapter(Context context, int resource, IList objects)
        {
            this.context = context;
            foreach (object o in objects) items.Add(o);
        }

        public int Count { get { return items.Count; } }
        public long GetItemId(int position) { return position; }
        /// <summary>
        /// The layout resource and convertView are ignored and each call makes a plain TextView,
        /// while ArrayAdapter inflates the given layout and reuses convertView when one is passed.
        /// </summary>
        public View GetView(int position, View convertView, ViewGroup parent)
        {
            object item = items[position];
            return new TextView(context) { Text = item == null ? "" : item.ToString() };
        }
        public void SetDropDownViewResource(int resource) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public interface IOnItemSelectedListener : Android.Runtime.IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        internal abstract IAdapter RawAdapter { get; }
        internal int SelectedItemPosition = -1;
        public void SetSelection(int position) { SelectedItemPosition = position; }

        /// <summary>The user picks an entry: the selection listener hears of it when the entry changes.</summary>
        internal void UserSelect(int position)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            if (OnItemSelectedListener != null) OnItemSelectedListener.OnItemSelected(this, null, position, RawAdapter.GetItemId(position));
        }

        internal List<View> ItemViews()
        {
            var list = new List<View>();
            IAdapter a = RawAdapter;
            if (a == null) return list;
            for (int i = 0; i < a.Count; i++) list.Add(a.GetView(i, null, this));
            return list;
        }
    }

    public class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;
        public Spinner(Context context) : base(context) { }
        public ISpinnerAdapter Adapter
        {
            get { return adapter; }
            set { adapter = value; SelectedItemPosition = value != null && value.Count > 0 ? 0 : -1; }
        }
        internal override IAdapter RawAdapter { get { return adapter; } }
    }
}
