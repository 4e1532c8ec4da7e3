// Stand-in for the handheld device: runs the app on the Android stand-in, prints its screen and carries out the user's input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Device
{
    /// <summary>
    /// One running app on the device. Start loads the app and launches its launcher activity; Send carries out one
    /// input line and returns the screen once the app is idle. Usable from tests as from the console.
    /// </summary>
    public class DeviceSession : IDisposable
    {
        /// <summary>The hardware scanner's broadcast: action, and the extras holding the code and its symbology.</summary>
        public const string ScanAction = "device.scanner.action.DECODE";
        public const string ScanDataExtra = "barcode_string";
        public const string ScanTypeExtra = "barcode_type";

        readonly ActivityThread app;
        readonly List<string> errors = new List<string>();

        DeviceSession(ActivityThread app)
        {
            this.app = app;
            Timeout = TimeSpan.FromMinutes(2);
        }

        /// <summary>How long Send waits for the app to become idle before it gives up.</summary>
        public TimeSpan Timeout { get; set; }
        /// <summary>The last screen printed.</summary>
        public string Screen { get; private set; }
        /// <summary>Every crash the app had so far (an exception that reached the UI thread's loop).</summary>
        public IList<string> Errors { get { return errors; } }
        public ActivityThread App { get { return app; } }

        /// <summary>
        /// Loads the app assembly and starts it with its data in dataFolder. The app's folder (with Resources/ and
        /// Properties/AndroidManifest.xml) is found above the assembly unless given. Other apps (their assemblies)
        /// are installed on the device beside it.
        /// </summary>
        public static DeviceSession Start(string appAssemblyPath, string dataFolder, string appFolder = null, params string[] otherApps)
        {
            return Start(Assembly.LoadFrom(Path.GetFullPath(appAssemblyPath)), dataFolder, appFolder, otherApps);
        }

        /// <summary>Starts an app assembly that is already loaded (as in a test that references it).</summary>
        public static DeviceSession Start(Assembly assembly, string dataFolder, string appFolder = null, params string[] otherApps)
        {
            if (appFolder == null) appFolder = FindAppFolder(Path.GetDirectoryName(assembly.Location));
            // The app blocks pool threads (synchronous service calls, polling loops that sleep); with a pool
            // as small as this machine's core count, they and a service in the same process starve each other.
            int workers, ports;
            System.Threading.ThreadPool.GetMinThreads(out workers, out ports);
            if (workers < 16) System.Threading.ThreadPool.SetMinThreads(16, Math.Max(ports, 16));
            var session = new DeviceSession(ActivityThread.Start(assembly, Path.GetFullPath(appFolder), Path.GetFullPath(dataFolder), otherApps));
            session.Screen = session.app.WhenIdle(() => session.Render(), session.Timeout);
            return session;
        }

        static string FindAppFolder(string from)
        {
            for (string dir = from; dir != null; dir = Path.GetDirectoryName(dir))
            {
                if (File.Exists(Path.Combine(dir, "Properties", "AndroidManifest.xml"))) return dir;
            }
            throw new DirectoryNotFoundException("No folder with Properties/AndroidManifest.xml above " + from);
        }

        /// <summary>Carries out one input line, waits until the app is idle and returns the screen.</summary>
        public string Send(string line)
        {
            string problem = app.WhenIdle(() =>
            {
                try { Execute(line); return null; }
                catch (DeviceException e) { return e.Message; }
                catch (Exception e) { Crash(e); return null; }
            }, Timeout);
            Screen = app.WhenIdle(() => Render(), Timeout);
            if (problem != null) Screen = "! " + problem + "\n" + Screen;
            return Screen;
        }

        public void Dispose() { app.Stop(); }

        void Crash(Exception e)
        {
            string text = "FATAL EXCEPTION: " + e;
            errors.Add(text);
            crashes.Add(text);
        }
        readonly List<string> crashes = new List<string>();

        class DeviceException : Exception
        {
            public DeviceException(string message) : base(message) { }
        }

        // ---------------------------------------------------------------- input

        void Execute(string line)
        {
            List<string> words = Split(line);
            if (words.Count == 0) return;
            string cmd = words[0].ToLowerInvariant();
            string rest = words.Count > 1 ? string.Join(" ", words.Skip(1).ToArray()) : "";
            switch (cmd)
            {
                case "screen":
                    return;
                case "type":
                    Need(words, 3, "type <field> <text>");
                    TypeInto(FindView(words[1]), Unescape(string.Join(" ", words.Skip(2).ToArray())));
                    return;
                case "enter":
                    Need(words, 2, "enter <field>");
                    Enter(FindView(words[1]));
                    return;
                case "tap":
                    Need(words, 2, "tap <view>");
                    Tap(FindView(rest));
                    return;
                case "row":
                    Row(words);
                    return;
                case "button":
                    Need(words, 2, "button <text>");
                    DialogButton(rest);
                    return;
                case "item":
                    Need(words, 2, "item <n>");
                    DialogItem(words[1]);
                    return;
                case "menu":
                    Need(words, 2, "menu <item>");
                    OptionsMenu(rest);
                    return;
                case "popup":
                    Need(words, 2, "popup <item>");
                    PopupItem(rest);
                    return;
                case "spinner":
                    Need(words, 3, "spinner <spinner> <n or text>");
                    SpinnerPick(words[1], string.Join(" ", words.Skip(2).ToArray()));
                    return;
                case "back":
                    app.Back();
                    return;
                case "up":
                    if (app.Dialogs.Count > 0 || app.Popup != null) throw new DeviceException("a dialog or popup is open");
                    app.Up();
                    return;
                case "scan":
                    Need(words, 2, "scan <code> [symbology]");
                    var intent = new Intent(ScanAction);
                    intent.PutExtra(ScanDataExtra, words[1]);
                    intent.PutExtra(ScanTypeExtra, words.Count > 2 ? words[2] : "EAN13");
                    app.SendBroadcast(intent);
                    return;
                case "camera":
                    Need(words, 2, "camera <code> | camera cancel");
                    if (!app.CameraWaiting) throw new DeviceException("the camera scanner is not open");
                    ZXing.BarcodeFormat format = ZXing.BarcodeFormat.EAN_13;
                    if (words.Count > 2 && !Enum.TryParse(words[2], true, out format)) throw new DeviceException("unknown barcode format " + words[2]);
                    app.AnswerCamera(words[1] == "cancel" ? null : words[1], format);
                    return;
                default:
                    throw new DeviceException("unknown command " + words[0] + " (try: type, enter, tap, row, button, item, menu, popup, spinner, back, up, scan, camera, screen)");
            }
        }

        static void Need(List<string> words, int count, string usage)
        {
            if (words.Count < count) throw new DeviceException("usage: " + usage);
        }

        static List<string> Split(string line)
        {
            var words = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any) { words.Add(sb.ToString()); sb.Clear(); any = false; }
                    continue;
                }
                sb.Append(c);
                any = true;
            }
            if (any) words.Add(sb.ToString());
            return words;
        }

        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t"); }

        Android.App.Dialog TopDialog { get { return app.Dialogs.LastOrDefault(); } }

        /// <summary>The views the user can touch: the top dialog's when one is open, else the top activity's.</summary>
        View TouchRoot()
        {
            if (app.Popup != null) throw new DeviceException("a popup menu is open: pick an item with popup, or back");
            Android.App.Dialog d = TopDialog;
            if (d != null) return d.Content;
            Activity a = app.TopActivity;
            if (a == null) throw new DeviceException("the app is closed");
            return a.Decor;
        }

        IEnumerable<View> Touchable()
        {
            var list = new List<View>();
            Collect(TouchRoot(), list);
            var alert = TopDialog as AlertDialog;
            if (alert != null) list.AddRange(alert.Buttons.Values);
            return list;
        }

        static void Collect(View v, List<View> list)
        {
            if (v.Visibility != ViewStates.Visible) return;
            list.Add(v);
            var g = v as ViewGroup;
            if (g != null) foreach (View c in g.Children) Collect(c, list);
        }

        string IdName(View v) { return v.Id == 0 ? null : app.Resources.Table.NameOf(v.Id); }

        /// <summary>A view by its id name, or by its text.</summary>
        View FindView(string key)
        {
            return FindIn(Touchable(), key);
        }

        View FindIn(IEnumerable<View> views, string key)
        {
            var list = views.ToList();
            View v = list.FirstOrDefault(x => IdName(x) == key)
                ?? list.FirstOrDefault(x => string.Equals(IdName(x), key, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(x => x is TextView && ((TextView)x).Text == key)
                ?? list.FirstOrDefault(x => x is TextView && string.Equals(((TextView)x).Text, key, StringComparison.OrdinalIgnoreCase));
            if (v == null) throw new DeviceException("no view " + key + " on the screen");
            return v;
        }

        void TypeInto(View v, string text)
        {
            if (!v.Enabled) throw new DeviceException(IdName(v) + " is disabled");
            v.RequestFocus();
            var search = v as SearchView;
            if (search != null) { search.SetQuery(text, false); return; }
            var t = v as EditText;
            if (t == null) throw new DeviceException(IdName(v) + " is not a text field");
            t.Text = text;
        }

        void Enter(View v)
        {
            v.RequestFocus();
            var search = v as SearchView;
            if (search != null) { search.Submit(); return; }
            var t = v as TextView;
            if (t == null) throw new DeviceException(IdName(v) + " is not a text field");
            t.OnEditorAction(t.ImeOptions == Android.Views.InputMethods.ImeAction.Unspecified ? Android.Views.InputMethods.ImeAction.Done : t.ImeOptions);
        }

        void Tap(View v)
        {
            if (!v.Enabled) throw new DeviceException((IdName(v) ?? "the view") + " is disabled");
            var spinner = v as Spinner;
            if (spinner != null) throw new DeviceException("pick a spinner entry with: spinner " + IdName(v) + " <n>");
            if (!v.PerformClick()) throw new DeviceException((IdName(v) ?? "the view") + " does nothing when tapped");
        }

        /// <summary>row [list] n [view]: taps row n (from 1) of a list, or a view in that row.</summary>
        void Row(List<string> words)
        {
            Need(words, 2, "row [list] <n> [view]");
            var lists = Touchable().OfType<RecyclerView>().ToList();
            int at = 1;
            RecyclerView list;
            int n;
            if (!int.TryParse(words[1], out n))
            {
                list = FindIn(lists.Cast<View>(), words[1]) as RecyclerView;
                if (list == null) throw new DeviceException(words[1] + " is not a list");
                Need(words, 3, "row [list] <n> [view]");
                if (!int.TryParse(words[2], out n)) throw new DeviceException("not a row number: " + words[2]);
                at = 2;
            }
            else
            {
                if (lists.Count == 0) throw new DeviceException("no list on the screen");
                list = lists.FirstOrDefault(l => l.Holders.Count > 0) ?? lists[0];
            }
            if (n < 1 || n > list.Holders.Count) throw new DeviceException("no row " + n + " (the list has " + list.Holders.Count + ")");
            string viewKey = words.Count > at + 1 ? string.Join(" ", words.Skip(at + 1).ToArray()) : null;
            View row = list.Holders[n - 1].ItemView;
            if (viewKey == null) Tap(row);
            else
            {
                var inRow = new List<View>();
                Collect(row, inRow);
                Tap(FindIn(inRow, viewKey));
            }
        }

        void DialogButton(string key)
        {
            var alert = TopDialog as AlertDialog;
            if (alert == null || alert.Buttons.Count == 0) throw new DeviceException("no dialog with buttons is open");
            int which = 0;
            switch (key.ToLowerInvariant())
            {
                case "positive": which = -1; break;
                case "negative": which = -2; break;
                case "neutral": which = -3; break;
            }
            Button b = which != 0 ? (alert.Buttons.ContainsKey(which) ? alert.Buttons[which] : null)
                : alert.Buttons.Values.FirstOrDefault(x => x.Text == key) ?? alert.Buttons.Values.FirstOrDefault(x => string.Equals(x.Text, key, StringComparison.OrdinalIgnoreCase));
            if (b == null) throw new DeviceException("the dialog has no button " + key);
            Tap(b);
        }

        void DialogItem(string key)
        {
            var alert = TopDialog as AlertDialog;
            if (alert == null || alert.ItemTexts == null) throw new DeviceException("no dialog with a list is open");
            int n;
            if (!int.TryParse(key, out n)) n = Array.IndexOf(alert.ItemTexts, key) + 1;
            if (n < 1 || n > alert.ItemTexts.Length) throw new DeviceException("the dialog has no item " + key);
            alert.ClickItem(n - 1);
        }

        static IMenuItem PickItem(List<MenuItemImpl> items, string key, string what)
        {
            int n;
            MenuItemImpl item = int.TryParse(key, out n) && n >= 1 && n <= items.Count ? items[n - 1]
                : items.FirstOrDefault(i => i.Title == key) ?? items.FirstOrDefault(i => string.Equals(i.Title, key, StringComparison.OrdinalIgnoreCase));
            if (item == null) item = items.FirstOrDefault(i => ActivityThread.Current.Resources.Table.NameOf(i.ItemId) == key);
            if (item == null) throw new DeviceException("the " + what + " has no item " + key);
            return item;
        }

        void OptionsMenu(string key)
        {
            if (app.Dialogs.Count > 0 || app.Popup != null) throw new DeviceException("a dialog or popup is open");
            Activity a = app.TopActivity;
            if (a == null) throw new DeviceException("the app is closed");
            a.PerformOptionsItemSelected(PickItem(a.GetOptionsMenu().Items, key, "options menu"));
        }

        void PopupItem(string key)
        {
            PopupMenu p = app.Popup;
            if (p == null) throw new DeviceException("no popup menu is open");
            p.Click(PickItem(p.Menu.Items, key, "popup menu"));
        }

        void SpinnerPick(string id, string key)
        {
            var spinner = FindView(id) as Spinner;
            if (spinner == null) throw new DeviceException(id + " is not a spinner");
            if (!spinner.Enabled) throw new DeviceException(id + " is disabled");
            List<string> entries = spinner.ItemViews().Select(Texts).ToList();
            int n;
            if (!int.TryParse(key, out n)) n = entries.FindIndex(e => string.Equals(e, key, StringComparison.OrdinalIgnoreCase)) + 1;
            if (n < 1 || n > entries.Count) throw new DeviceException(id + " has no entry " + key);
            spinner.UserSelect(n - 1);
        }

        // ---------------------------------------------------------------- screen

        /// <summary>The screen as text: the top activity's title and views, its options menu, the open dialog and popup, new toasts.</summary>
        public string Render()
        {
            var sb = new StringBuilder();
            foreach (string c in crashes) sb.AppendLine(c);
            crashes.Clear();
            foreach (Exception e in app.TakeErrors())
            {
                string text = "FATAL EXCEPTION: " + e;
                errors.Add(text);
                sb.AppendLine(text);
            }
            Activity a = app.TopActivity;
            if (a == null)
            {
                sb.AppendLine("(the app is closed)");
            }
            else
            {
                var compat = a as AppCompatActivity;
                string up = compat != null && compat.HomeAsUp ? "< " : "";
                sb.AppendLine("== " + up + (a.Title ?? "") + " ==  [" + a.GetType().Name + "]");
                RenderViews(a.Decor, sb, "  ");
                List<MenuItemImpl> items = a.GetOptionsMenu().Items;
                if (items.Count > 0) sb.AppendLine("Menu: " + string.Join(" | ", items.Select(i => i.Title).ToArray()));
            }
            foreach (Android.App.Dialog d in app.Dialogs) RenderDialog(d, sb);
            if (app.Popup != null)
            {
                List<MenuItemImpl> items = app.Popup.Menu.Items;
                sb.AppendLine("Popup: " + string.Join(" | ", items.Select((i, k) => (k + 1) + ". " + i.Title).ToArray()));
            }
            if (app.CameraWaiting) sb.AppendLine("Camera scanner open (answer: camera <code> | camera cancel)");
            foreach (string t in app.TakeToasts()) sb.AppendLine("Toast: " + t);
            foreach (Intent i in app.TakeSentIntents()) sb.AppendLine("Sent: " + i);
            return sb.ToString();
        }

        void RenderDialog(Android.App.Dialog d, StringBuilder sb)
        {
            var progress = d as ProgressDialog;
            var alert = d as AlertDialog;
            string title = d.TitleText != null ? " \"" + d.TitleText + "\"" : "";
            string message = progress != null ? progress.MessageText : alert != null ? alert.MessageText : null;
            sb.AppendLine("-- Dialog" + title + (progress != null ? " (progress)" : "") + (message != null ? ": " + message : ""));
            RenderViews(d.Content, sb, "   ");
            if (alert != null)
            {
                if (alert.ItemTexts != null)
                {
                    for (int i = 0; i < alert.ItemTexts.Length; i++)
                    {
                        string mark = i == alert.CheckedItem ? "(*) " : "( ) ";
                        sb.AppendLine("   " + (i + 1) + ". " + mark + alert.ItemTexts[i]);
                    }
                }
                if (alert.Buttons.Count > 0) sb.AppendLine("   " + string.Join(" ", alert.Buttons.Values.Reverse().Select(b => "[" + b.Text + "]").ToArray()));
            }
        }

        void RenderViews(View v, StringBuilder sb, string indent)
        {
            if (v.Visibility != ViewStates.Visible) return;
            string line = Describe(v);
            if (line != null) sb.AppendLine(indent + line);
            var r = v as RecyclerView;
            if (r != null)
            {
                for (int i = 0; i < r.Holders.Count; i++) sb.AppendLine(indent + "  " + (i + 1) + ". " + Texts(r.Holders[i].ItemView));
                return;
            }
            if (v is AdapterView || v is Android.Support.V7.Widget.Toolbar || v is SearchView) return;
            var g = v as ViewGroup;
            if (g != null) foreach (View c in g.Children) RenderViews(c, sb, indent);
        }

        string Describe(View v)
        {
            string id = IdName(v);
            string state = v.Enabled ? "" : " (disabled)";
            var search = v as SearchView;
            if (search != null) return (id ?? "search") + ": search \"" + search.Query + "\"" + (search.QueryHint != null && search.Query.Length == 0 ? " (" + search.QueryHint + ")" : "") + state;
            var spinner = v as Spinner;
            if (spinner != null)
            {
                List<string> entries = spinner.ItemViews().Select(Texts).ToList();
                string selected = spinner.SelectedItemPosition >= 0 && spinner.SelectedItemPosition < entries.Count ? entries[spinner.SelectedItemPosition] : "";
                return (id ?? "spinner") + ": spinner \"" + selected + "\" of " + string.Join(" | ", entries.Select((e, k) => (k + 1) + ". " + e).ToArray()) + state;
            }
            if (v is RecyclerView) return (id ?? "list") + ": list, " + ((RecyclerView)v).Holders.Count + " rows";
            var button = v as Button;
            if (button != null) return (id ?? "button") + ": [" + button.Text + "]" + state;
            var edit = v as EditText;
            if (edit != null)
            {
                string text = edit.Password ? new string('*', edit.Text.Length) : edit.Text;
                return (id ?? "field") + ": field \"" + text + "\"" + (edit.Text.Length == 0 && edit.Hint != null ? " (" + edit.Hint + ")" : "") + state;
            }
            var textView = v as TextView;
            if (textView != null)
            {
                if (id == null && textView.Text.Length == 0) return null;
                return (id ?? "text") + ": \"" + textView.Text + "\"";
            }
            if (id == null || v is ViewGroup) return null;
            string tap = v.ClickListener != null ? " (tap)" : "";
            if (v is ImageView) return id + ": image" + tap + state;
            return id + ":" + tap + state;
        }

        /// <summary>The texts shown in a row: each visible text as id "text".</summary>
        string Texts(View v)
        {
            var views = new List<View>();
            Collect(v, views);
            var parts = new List<string>();
            foreach (View x in views)
            {
                var t = x as TextView;
                if (t == null || t.Text.Length == 0)
                {
                    string id = IdName(x);
                    if (id != null && x != v && x.ClickListener != null) parts.Add("<" + id + ">");
                    continue;
                }
                if (x is Button) parts.Add("[" + t.Text + "]");
                else parts.Add(t.Text);
            }
            return string.Join("  ", parts.ToArray());
        }
    }
}
