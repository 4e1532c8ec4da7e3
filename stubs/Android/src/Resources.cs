// Stand-in for the Android resource system: the app's Resources/ folder (values, layout, menu, drawable) read at run time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Content.Res
{
    /// <summary>
    /// Resource ids come from the app's Resource class (found by reflection: Resource with nested Id, Layout,
    /// String...); values, layouts and menus from the XML under the app's Resources/ folder.
    /// </summary>
    internal class ResourceTable
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";

        readonly string resFolder;
        readonly Assembly app;
        // kind ("String", "Id"...) -> name -> id, and id -> (kind, name)
        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<int, Tuple<string, string>> names = new Dictionary<int, Tuple<string, string>>();
        // value type ("string", "color", "string-array"...) -> name -> value element
        readonly Dictionary<string, Dictionary<string, XElement>> values = new Dictionary<string, Dictionary<string, XElement>>();
        readonly Dictionary<string, int> generatedIds = new Dictionary<string, int>();
        int nextGeneratedId = 0x7F7F0000;

        public ResourceTable(Assembly app, string appFolder)
        {
            this.app = app;
            resFolder = Path.Combine(appFolder, "Resources");
            Type resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedType("Id") != null);
            if (resource != null)
            {
                foreach (Type nested in resource.GetNestedTypes()) AddIds(nested.Name, nested);
            }
            foreach (Type nested in typeof(Android.Resource).GetNestedTypes()) AddIds("android:" + nested.Name, nested);
            string valuesDir = Path.Combine(resFolder, "values");
            if (Directory.Exists(valuesDir))
            {
                foreach (string file in Directory.GetFiles(valuesDir, "*.xml"))
                {
                    foreach (XElement e in XDocument.Load(file).Root.Elements())
                    {
                        string type = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
                        string name = (string)e.Attribute("name");
                        if (type == null || name == null) continue;
                        if (type == "array") type = "string-array";
                        Dictionary<string, XElement> map;
                        if (!values.TryGetValue(type, out map)) values[type] = map = new Dictionary<string, XElement>();
                        map[name] = e;
                    }
                }
            }
        }

        void AddIds(string kind, Type nested)
        {
            var map = new Dictionary<string, int>();
            foreach (FieldInfo f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (f.FieldType != typeof(int)) continue;
                int id = (int)f.GetValue(null);
                map[f.Name] = id;
                if (!names.ContainsKey(id)) names[id] = Tuple.Create(kind, f.Name);
            }
            ids[kind] = map;
        }

        /// <summary>The resource's name, e.g. "login_button" for an id.</summary>
        public string NameOf(int id)
        {
            Tuple<string, string> n;
            if (names.TryGetValue(id, out n)) return n.Item1.StartsWith("android:") ? "android:" + n.Item2 : n.Item2;
            foreach (var kv in generatedIds) if (kv.Value == id) return kv.Key;
            return null;
        }

        Tuple<string, string> Name(int id, string kind)
        {
            Tuple<string, string> n;
            if (!names.TryGetValue(id, out n)) throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + ")");
            return n;
        }

        XElement Value(int id, string kind, string type)
        {
            Tuple<string, string> n = Name(id, kind);
            return Value(n.Item2, type, "#0x" + id.ToString("x"));
        }

        XElement Value(string name, string type, string what)
        {
            Dictionary<string, XElement> map;
            XElement e = null;
            if (values.TryGetValue(type, out map) && !map.TryGetValue(name, out e))
            {
                e = map.Where(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)).Select(kv => kv.Value).FirstOrDefault();
            }
            if (e == null) throw new Resources.NotFoundException(type + " resource " + name + " " + what + " is not in Resources/values");
            return e;
        }

        public int GetIdentifier(string name, string defType)
        {
            string kind = defType.Length == 0 ? defType : char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            Dictionary<string, int> map;
            int id;
            return ids.TryGetValue(kind, out map) && map.TryGetValue(name, out id) ? id : 0;
        }

        static readonly Dictionary<int, string> FrameworkStrings = new Dictionary<int, string>
        {
            { Android.Resource.String.Ok, "OK" }, { Android.Resource.String.Cancel, "Cancel" },
            { Android.Resource.String.Yes, "Yes" }, { Android.Resource.String.No, "No" }
        };

        public string GetString(int id)
        {
            string s;
            if (FrameworkStrings.TryGetValue(id, out s)) return s;
            return ResolveText(Unescape(Value(id, "String", "string").Value));
        }

        public string[] GetStringArray(int id)
        {
            return Value(id, "Array", "string-array").Elements("item").Select(i => ResolveText(Unescape(i.Value))).ToArray();
        }

        public string GetValue(int id, string type)
        {
            Tuple<string, string> n = Name(id, type);
            return Value(n.Item2, type, "").Value.Trim();
        }

        public float GetDimension(int id)
        {
            string v = GetValue(id, "dimen");
            return float.Parse(Regex.Match(v, @"[-0-9.]+").Value, CultureInfo.InvariantCulture);
        }

        public int GetColor(int id)
        {
            return ParseColor(Value(id, "Color", "color").Value.Trim());
        }

        int ParseColor(string v)
        {
            if (v.StartsWith("@color/")) return ParseColor(Value(v.Substring(7), "color", "").Value.Trim());
            if (v.StartsWith("@android:color/")) return v.EndsWith("white") ? -1 : v.EndsWith("black") ? unchecked((int)0xFF000000) : 0;
            string hex = v.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint c32 = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6) c32 |= 0xFF000000;
            return unchecked((int)c32);
        }

        public Drawable GetDrawable(int id)
        {
            Tuple<string, string> n = Name(id, "Drawable");
            if (n.Item1 == "Color") return new ColorDrawable(new Android.Graphics.Color(GetColor(id)));
            return new ResourceDrawable(n.Item2);
        }

        /// <summary>Resolves a literal or a @string/ reference as an attribute value.</summary>
        public string ResolveText(string v)
        {
            if (v == null) return null;
            if (v.StartsWith("@string/")) return ResolveText(Unescape(Value(v.Substring(8), "string", "").Value));
            if (v.StartsWith("@android:string/"))
            {
                int id;
                if (ids["android:String"].TryGetValue(Pascal(v.Substring(16)), out id)) return GetString(id);
            }
            return v;
        }

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static string Pascal(string name)
        {
            return string.Concat(name.Split('_').Where(p => p.Length > 0).Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)));
        }

        /// <summary>Java's format for getString(id, args): %s, %d, %1$s...</summary>
        public string FormatJava(string format, Java.Lang.Object[] args)
        {
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.(\d+))?([sdfx%n])", m =>
            {
                string conv = m.Groups[3].Value;
                if (conv == "%") return "%";
                if (conv == "n") return "\n";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object v = index < args.Length ? Java.Lang.Object.Unbox(args[index]) : null;
                if (conv == "f" && v != null)
                {
                    int digits = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 6;
                    return Convert.ToDouble(v).ToString("F" + digits, CultureInfo.InvariantCulture);
                }
                if (conv == "x" && v != null) return Convert.ToInt64(v).ToString("x");
                return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
            });
        }

        // --- ids ---
        /// <summary>The id of "@+id/name", "@id/name" or "@android:id/name".</summary>
        public int IdOf(string reference)
        {
            if (reference.StartsWith("@android:id/"))
            {
                int aid;
                if (ids["android:Id"].TryGetValue(Pascal(reference.Substring(12)), out aid)) return aid;
            }
            string name = reference.Substring(reference.IndexOf('/') + 1);
            Dictionary<string, int> map;
            int id;
            if (ids.TryGetValue("Id", out map))
            {
                if (map.TryGetValue(name, out id)) return id;
                foreach (var kv in map) if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            }
            if (!generatedIds.TryGetValue(name, out id)) generatedIds[name] = id = nextGeneratedId++;
            return id;
        }

        // --- files ---
        string FileOf(int id, string kind, string folder)
        {
            Tuple<string, string> n = Name(id, kind);
            string dir = Path.Combine(resFolder, folder);
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), n.Item2, StringComparison.OrdinalIgnoreCase))
                : null;
            if (file == null) throw new Resources.NotFoundException(folder + " resource " + n.Item2 + " is not in Resources/" + folder);
            return file;
        }

        public bool HasLayout(int id)
        {
            Tuple<string, string> n;
            return names.TryGetValue(id, out n) && n.Item1 == "Layout";
        }

        // --- layouts ---
        public View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            XElement top = XDocument.Load(FileOf(layoutId, "Layout", "layout")).Root;
            if (top.Name.LocalName == "merge")
            {
                if (root == null) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (XElement c in top.Elements()) AddChild(context, root, c);
                return root;
            }
            View v = Build(context, top);
            if (root != null && attachToRoot)
            {
                root.AddView(v);
                return root;
            }
            return v;
        }

        void AddChild(Context context, ViewGroup parent, XElement e)
        {
            string tag = e.Name.LocalName;
            if (tag == "requestFocus") return;
            if (tag == "include")
            {
                string layout = (string)e.Attribute("layout");
                int id = GetIdentifier(layout.Substring(layout.IndexOf('/') + 1), "layout");
                View included = Inflate(context, id, parent, false);
                if (included == parent) return;
                XAttribute idAttr = e.Attribute(AndroidNs + "id");
                if (idAttr != null) included.Id = IdOf(idAttr.Value);
                XAttribute vis = e.Attribute(AndroidNs + "visibility");
                if (vis != null) included.Visibility = Visibility(vis.Value);
                parent.AddView(included);
                return;
            }
            parent.AddView(Build(context, e));
        }

        View Build(Context context, XElement e)
        {
            string tag = e.Name.LocalName;
            if (tag == "view") tag = (string)e.Attribute("class") ?? "View";
            bool hasChildren = e.Elements().Any();
            Type type = ViewType(tag, hasChildren);
            var attrs = new AttributeSet(e);
            View v;
            ConstructorInfo withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null) v = (View)withAttrs.Invoke(new object[] { context, attrs });
            else v = (View)Activator.CreateInstance(type, context);
            Apply(context, v, e);
            var group = v as ViewGroup;
            if (group != null) foreach (XElement c in e.Elements()) AddChild(context, group, c);
            return v;
        }

        readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>();
        static readonly string[] ViewNamespaces = { "Android.Widget", "Android.Views", "Android.Support.V7.Widget", "Android.Support.V4.Widget" };

        Type ViewType(string tag, bool hasChildren)
        {
            Type t;
            if (viewTypes.TryGetValue(tag, out t)) return t;
            if (tag.Contains('.'))
            {
                t = app.GetTypes().FirstOrDefault(x => typeof(View).IsAssignableFrom(x) && string.Equals(x.FullName, tag, StringComparison.OrdinalIgnoreCase));
            }
            if (t == null)
            {
                string simple = tag.Substring(tag.LastIndexOf('.') + 1);
                Assembly stub = typeof(View).Assembly;
                foreach (string ns in ViewNamespaces)
                {
                    t = stub.GetType(ns + "." + simple);
                    if (t != null && typeof(View).IsAssignableFrom(t) && !t.IsAbstract) break;
                    t = null;
                }
            }
            if (t == null) t = hasChildren ? typeof(LinearLayout) : typeof(View);
            viewTypes[tag] = t;
            return t;
        }

        static ViewStates Visibility(string v)
        {
            return v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
        }

        static readonly Dictionary<string, Android.Text.InputTypes> InputTypeNames = new Dictionary<string, Android.Text.InputTypes>
        {
            { "none", Android.Text.InputTypes.Null }, { "text", Android.Text.InputTypes.ClassText },
            { "textUri", Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationUri },
            { "textEmailAddress", Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress },
            { "textPassword", Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword },
            { "textVisiblePassword", Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword },
            { "number", Android.Text.InputTypes.ClassNumber }, { "numberSigned", Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned },
            { "numberDecimal", Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal },
            { "numberPassword", Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberVariationPassword },
            { "phone", Android.Text.InputTypes.ClassPhone }, { "datetime", Android.Text.InputTypes.ClassDatetime }
        };

        void Apply(Context context, View v, XElement e)
        {
            foreach (XAttribute a in e.Attributes())
            {
                if (a.Name.Namespace != AndroidNs && a.Name.Namespace != AppNs) continue;
                string value = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id": v.Id = IdOf(value); break;
                    case "visibility": v.Visibility = Visibility(value); break;
                    case "enabled": v.Enabled = value != "false"; break;
                    case "focusable": v.Focusable = value != "false"; break;
                    case "clickable": v.Clickable = value == "true"; break;
                    case "tag": v.Tag = ResolveText(value); break;
                    case "text":
                        if (v is TextView) ((TextView)v).Text = ResolveText(value);
                        break;
                    case "hint":
                        if (v is TextView) ((TextView)v).Hint = ResolveText(value);
                        else if (v is Android.Support.V7.Widget.SearchView) ((Android.Support.V7.Widget.SearchView)v).QueryHint = ResolveText(value);
                        break;
                    case "queryHint":
                        if (v is Android.Support.V7.Widget.SearchView) ((Android.Support.V7.Widget.SearchView)v).QueryHint = ResolveText(value);
                        break;
                    case "title":
                        if (v is Android.Support.V7.Widget.Toolbar) ((Android.Support.V7.Widget.Toolbar)v).Title = ResolveText(value);
                        break;
                    case "checked":
                        if (v is CompoundButton) ((CompoundButton)v).Checked = value == "true";
                        break;
                    case "inputType":
                        if (v is TextView)
                        {
                            Android.Text.InputTypes t = 0;
                            foreach (string part in value.Split('|'))
                            {
                                Android.Text.InputTypes p;
                                if (InputTypeNames.TryGetValue(part.Trim(), out p)) t |= p;
                            }
                            ((TextView)v).InputType = t;
                        }
                        break;
                    case "imeOptions":
                        if (v is TextView)
                        {
                            ImeActionFrom(value, (TextView)v);
                        }
                        break;
                    case "orientation":
                        if (v is LinearLayout) ((LinearLayout)v).Orientation = value == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                        break;
                    case "src":
                    case "srcCompat":
                        if (v is ImageView) ((ImageView)v).SetImageDrawable(DrawableRef(value));
                        break;
                    case "drawableLeft":
                    case "drawableStart":
                        if (v is TextView) ((TextView)v).SetCompound(0, DrawableRef(value));
                        break;
                    case "drawableTop":
                        if (v is TextView) ((TextView)v).SetCompound(1, DrawableRef(value));
                        break;
                    case "drawableRight":
                    case "drawableEnd":
                        if (v is TextView) ((TextView)v).SetCompound(2, DrawableRef(value));
                        break;
                    case "drawableBottom":
                        if (v is TextView) ((TextView)v).SetCompound(3, DrawableRef(value));
                        break;
                    case "entries":
                        var av = v as AdapterView;
                        if (av != null)
                        {
                            string[] items = Value(value.Substring(value.IndexOf('/') + 1), "string-array", "").Elements("item").Select(i => ResolveText(Unescape(i.Value))).ToArray();
                            var adapter = new ArrayAdapter(context, Android.Resource.Layout.SimpleSpinnerItem, items);
                            if (av is Spinner) ((Spinner)av).Adapter = adapter;
                            else if (av is ListView) ((ListView)av).Adapter = adapter;
                        }
                        break;
                }
            }
        }

        static void ImeActionFrom(string value, TextView v)
        {
            switch (value.Split('|')[0])
            {
                case "actionDone": v.ImeOptions = Android.Views.InputMethods.ImeAction.Done; break;
                case "actionNext": v.ImeOptions = Android.Views.InputMethods.ImeAction.Next; break;
                case "actionSearch": v.ImeOptions = Android.Views.InputMethods.ImeAction.Search; break;
                case "actionGo": v.ImeOptions = Android.Views.InputMethods.ImeAction.Go; break;
                case "actionSend": v.ImeOptions = Android.Views.InputMethods.ImeAction.Send; break;
                case "actionNone": v.ImeOptions = Android.Views.InputMethods.ImeAction.None; break;
            }
        }

        Drawable DrawableRef(string value)
        {
            if (value.StartsWith("#")) return new ColorDrawable(new Android.Graphics.Color(ParseColor(value)));
            if (value.StartsWith("@color/")) return new ColorDrawable(new Android.Graphics.Color(ParseColor(value)));
            return new ResourceDrawable(value.Substring(value.IndexOf('/') + 1));
        }

        class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly List<XAttribute> list;
            public AttributeSet(XElement e) { list = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
            public int AttributeCount { get { return list.Count; } }
            public string GetAttributeName(int index) { return list[index].Name.LocalName; }
            public string GetAttributeValue(int index) { return list[index].Value; }
            public string GetAttributeValue(string namespaceUri, string name)
            {
                XAttribute a = list.FirstOrDefault(x => x.Name.LocalName == name && (namespaceUri == null || x.Name.NamespaceName == namespaceUri));
                return a == null ? null : a.Value;
            }
        }

        // --- menus ---
        public void InflateMenu(int menuId, MenuImpl menu)
        {
            XElement root = XDocument.Load(FileOf(menuId, "Menu", "menu")).Root;
            AddItems(root, menu, 0);
        }

        void AddItems(XElement parent, MenuImpl menu, int groupId)
        {
            foreach (XElement e in parent.Elements())
            {
                if (e.Name.LocalName == "group")
                {
                    XAttribute gid = e.Attribute(AndroidNs + "id");
                    AddItems(e, menu, gid == null ? 0 : IdOf(gid.Value));
                    continue;
                }
                if (e.Name.LocalName != "item") continue;
                XAttribute idAttr = e.Attribute(AndroidNs + "id");
                int order;
                int.TryParse((string)e.Attribute(AndroidNs + "orderInCategory"), out order);
                IMenuItem item;
                XElement sub = e.Element("menu");
                string title = ResolveText((string)e.Attribute(AndroidNs + "title")) ?? "";
                if (sub != null)
                {
                    ISubMenu s = menu.AddSubMenu(title);
                    item = s.Item;
                    ((MenuItemImpl)item).ItemId = idAttr == null ? 0 : IdOf(idAttr.Value);
                    AddItems(sub, (MenuImpl)s, 0);
                }
                else item = menu.Add(groupId, idAttr == null ? 0 : IdOf(idAttr.Value), order, title);
                if ((string)e.Attribute(AndroidNs + "visible") == "false") item.SetVisible(false);
                if ((string)e.Attribute(AndroidNs + "enabled") == "false") item.SetEnabled(false);
                if ((string)e.Attribute(AndroidNs + "checkable") == "true") item.SetCheckable(true);
                if ((string)e.Attribute(AndroidNs + "checked") == "true") item.SetChecked(true);
            }
        }
    }
}

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
    }
}
