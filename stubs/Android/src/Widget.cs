// Stand-in for Android.Widget (text, buttons, images, layouts, spinner/list adapters, toasts) and Android.Text.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberVariationPassword = 16,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        TextFlagCapCharacters = 4096,
        TextFlagNoSuggestions = 524288
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }
        public IEnumerable<char> Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) { return string.IsNullOrEmpty(str); }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        string text;
        Toast(string text) { this.text = text; }
        public ToastLength Duration { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text) { Duration = duration }; }
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context.GetString(resId)) { Duration = duration }; }
        public void SetText(string s) { text = s; }
        public void SetText(int resId) { text = ActivityThread.Current.Resources.GetString(resId); }
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public void Show() { ActivityThread.Current.ToastShown(text); }
        public void Cancel() { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context) { }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public Orientation Orientation { get; set; }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context) { }
        public void FullScroll(FocusSearchDirection direction) { }
        public void ScrollTo(int x, int y) { }
    }

    public enum FocusSearchDirection
    {
        Up = 33,
        Down = 130
    }

    public class TextView : View
    {
        string text = "";
        IOnEditorActionListener editorListener;
        readonly Drawable[] compound = new Drawable[4];

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context) { }

        public interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, [Android.Runtime.GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; private set; }
            public KeyEvent Event { get; private set; }
        }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public virtual string Text
        {
            get { return text; }
            set
            {
                string old = text;
                text = value ?? "";
                if (TextChanged != null) TextChanged(this, new Android.Text.TextChangedEventArgs(text, 0, old.Length, text.Length));
            }
        }
        public void SetText(int resid) { Text = Context.GetString(resid); }
        public void SetText(string value) { Text = value; }
        public void Append(string value) { Text = Text + value; }
        public int Length() { return Text.Length; }
        public string Hint { get; set; }
        public void SetHint(int resid) { Hint = Context.GetString(resid); }
        public string Error { get; set; }
        public void SetError(string error, Drawable icon) { Error = error; }
        public Android.Text.InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public GravityFlags Gravity { get; set; }
        public float TextSize { get; set; }
        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }
        public void SetTextColor(Color color) { TextColor = color; }
        internal Color TextColor;
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }
        public void SetSingleLine(bool singleLine) { }
        public void SetMaxLines(int maxLines) { }
        public void SetLines(int lines) { }

        public Drawable[] GetCompoundDrawables() { return (Drawable[])compound.Clone(); }
        internal void SetCompound(int index, Drawable d) { compound[index] = d; }
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compound[0] = left; compound[1] = top; compound[2] = right; compound[3] = bottom;
        }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            SetCompoundDrawablesWithIntrinsicBounds(Res(left), Res(top), Res(right), Res(bottom));
        }
        Drawable Res(int id) { return id == 0 ? null : Context.GetDrawable(id); }

        public void SetOnEditorActionListener(IOnEditorActionListener l) { editorListener = l; }

        /// <summary>The keyboard's action key: the listener, then the default (Next moves the focus on).</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            bool handled = false;
            if (editorListener != null) handled = editorListener.OnEditorAction(this, actionCode, null);
            if (!handled && EditorAction != null)
            {
                var e = new EditorActionEventArgs(true, actionCode, null);
                EditorAction(this, e);
                handled = e.Handled;
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context) { }
        public void SetSelection(int index) { }
        public void SetSelection(int start, int stop) { }
        public void SelectAll() { }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;
        IOnCheckedChangeListener listener;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context) { }

        public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; private set; }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (listener != null) listener.OnCheckedChanged(this, value);
                if (CheckedChange != null) CheckedChange(this, new CheckedChangeEventArgs(value));
            }
        }
        public void Toggle() { Checked = !Checked; }
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) { listener = l; }
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }
        public void SetImageResource(int resId) { Drawable = Context.GetDrawable(resId); }
        public void SetColorFilter(Color color) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void ClearColorFilter() { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
        public bool Indeterminate { get; set; }
        public int Progress { get; set; }
        public int Max { get; set; }
    }

    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event EventHandler Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) { return GetView(position, convertView, parent); }
        public virtual bool IsEmpty { get { return Count == 0; } }
        public void NotifyDataSetChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
        public void NotifyDataSetInvalidated() { NotifyDataSetChanged(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { return Java.Lang.Object.Box(this[position]); }
    }

    internal static class SimpleItemView
    {
        internal static View Make(Context context, ViewGroup parent, int resource, object item)
        {
            View v = resource != 0 && ActivityThread.Current.Resources.Table.HasLayout(resource)
                ? new LayoutInflater(context).Inflate(resource, parent, false)
                : new TextView(context) { Id = Android.Resource.Id.Text1 };
            TextView t = v as TextView ?? v.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (t != null) t.Text = item == null ? "" : item.ToString();
            return v;
        }
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        readonly List<object> items = new List<object>();

        public ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; }
        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource)
        {
            foreach (object o in objects) items.Add(o);
        }
        public ArrayAdapter(Context context, int resource, Java.Lang.Object[] objects) : this(context, resource, (IList)objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects) : this(context, resource, objects) { }

        public override int Count { get { return items.Count; } }
        public override Java.Lang.Object GetItem(int position) { return Java.Lang.Object.Box(items[position]); }
        public override long GetItemId(int position) { return position; }
        public override View GetView(int position, View convertView, ViewGroup parent) { return SimpleItemView.Make(context, parent, resource, items[position]); }
        public void SetDropDownViewResource(int resource) { }
        public void Add(Java.Lang.Object item) { items.Add(Java.Lang.Object.Unbox(item)); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public int GetPosition(Java.Lang.Object item) { return items.IndexOf(Java.Lang.Object.Unbox(item)); }
    }

    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly int resource;
        readonly List<T> items = new List<T>();

        public ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : this(context, resource) { items.AddRange(objects); }
        public ArrayAdapter(Context context, int resource, T[] objects) : this(context, resource) { items.AddRange(objects); }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : this(context, resource, objects) { }

        public override T this[int position] { get { return items[position]; } }
        public override int Count { get { return items.Count; } }
        public override long GetItemId(int position) { return position; }
        public override View GetView(int position, View convertView, ViewGroup parent) { return SimpleItemView.Make(context, parent, resource, items[position]); }
        public void SetDropDownViewResource(int resource) { }
        public void Add(T item) { items.Add(item); NotifyDataSetChanged(); }
        public void AddAll(ICollection<T> collection) { items.AddRange(collection); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public int GetPosition(T item) { return items.IndexOf(item); }
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        protected AdapterView(Context context) : base(context) { }

        public interface IOnItemSelectedListener : Android.Runtime.IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public interface IOnItemClickListener : Android.Runtime.IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
        public IOnItemClickListener OnItemClickListener { get; set; }

        internal abstract IAdapter RawAdapter { get; }
        public int Count { get { return RawAdapter == null ? 0 : RawAdapter.Count; } }
        public int SelectedItemPosition { get; protected set; }
        public long SelectedItemId { get { return SelectedItemPosition < 0 || RawAdapter == null ? long.MinValue : RawAdapter.GetItemId(SelectedItemPosition); } }
        public Java.Lang.Object SelectedItem { get { return GetItemAtPosition(SelectedItemPosition); } }
        public Java.Lang.Object GetItemAtPosition(int position)
        {
            return RawAdapter == null || position < 0 || position >= RawAdapter.Count ? null : RawAdapter.GetItem(position);
        }
        public virtual void SetSelection(int position) { SelectedItemPosition = position; }

        /// <summary>The user picks an entry: the selection listener hears of it when the entry changes.</summary>
        internal void UserSelect(int position)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            long id = RawAdapter.GetItemId(position);
            if (OnItemSelectedListener != null) OnItemSelectedListener.OnItemSelected(this, null, position, id);
            if (ItemSelected != null) ItemSelected(this, new ItemSelectedEventArgs(this, null, position, id));
        }

        internal void UserClick(int position)
        {
            long id = RawAdapter.GetItemId(position);
            if (OnItemClickListener != null) OnItemClickListener.OnItemClick(this, null, position, id);
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, null, position, id));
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
        public Spinner(Context context, IAttributeSet attrs) : base(context) { }
        public ISpinnerAdapter Adapter
        {
            get { return adapter; }
            set { adapter = value; SelectedItemPosition = value != null && value.Count > 0 ? 0 : InvalidPosition; }
        }
        internal override IAdapter RawAdapter { get { return adapter; } }
        public void SetSelection(int position, bool animate) { SetSelection(position); }
        public string Prompt { get; set; }
    }

    public class ListView : AdapterView
    {
        IListAdapter adapter;
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
        public IListAdapter Adapter { get { return adapter; } set { adapter = value; } }
        internal override IAdapter RawAdapter { get { return adapter; } }
        public ChoiceMode ChoiceMode { get; set; }
        public void SetItemChecked(int position, bool value) { if (value) SelectedItemPosition = position; }
        public int CheckedItemPosition { get { return SelectedItemPosition; } }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2
    }
}
