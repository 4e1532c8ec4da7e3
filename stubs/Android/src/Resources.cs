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
using Android.Views.InputMethods;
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
                // When the exact name is missing, any name that differs only in case is taken,
                // whereas Android resource names are case-sensitive.
                e = map.Where(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)).Select(kv => kv.Value).FirstOrDefault();
            }
            if (e == null) throw new Resources.NotFoundException(type + " resource " + name + " " + what + " is not in Resources/values");
            return e;
        }

        int GetIdentifier(string name, string defType)
        {
            string kind = defType.Length == 0 ? defType : char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            Dictionary<string, int> map;
            int id;
            return ids.TryGetValue(kind, out map) && map.TryGetValue(name, out id) ? id : 0;
        }

        public string GetString(int id)
        {
            return ResolveText(Unescape(Value(id, "String", "string").Value));
        }

        public int GetColor(int id)
        {
            return ParseColor(Value(id, "Color", "color").Value.Trim());
        }

        int ParseColor(string v)
        {
            if (v.StartsWith("@color/")) return ParseColor(Value(v.Substring(7), "color", "").Value.Trim());
            // Only framework colors whose names end in "white" (-1, that is 0xFFFFFFFF) or "black"
            // (0xFF000000) are known; any other @android:color/ gives 0 (transparent), whereas
            // Android resolves the real framework color.
            if (v.StartsWith("@android:color/")) return v.EndsWith("white") ? -1 : v.EndsWith("black") ? unchecked((int)0xFF000000) : 0;
            string hex = v.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint c32 = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6) c32 |= 0xFF000000;
            return unchecked((int)c32);
        }

        /// <summary>Resolves a literal or a @string/ reference as an attribute value.</summary>
        public string ResolveText(string v)
        {
            if (v == null) return null;
            if (v.StartsWith("@string/")) return ResolveText(Unescape(Value(v.Substring(8), "string", "").Value));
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
            // A name that is not in the app's Resource.Id gets a new id, counting up from
            // 0x7F7F0000 and kept per name so the same name always gives the same id, whereas on
            // Android every id is fixed when the app is built.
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
            // Skipped here, whereas Android's inflater gives focus to the enclosing view.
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
            var v = (View)Activator.CreateInstance(type, context);
            Apply(v, e);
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
            // A tag that matches no known view type becomes a LinearLayout if it has children,
            // otherwise a plain View, whereas Android's LayoutInflater throws an InflateException;
            // the choice is cached per tag, so a later element with the same tag reuses it
            // whatever its children.
            if (t == null) t = hasChildren ? typeof(LinearLayout) : typeof(View);
            viewTypes[tag] = t;
            return t;
        }

        static ViewStates Visibility(string v)
        {
            return v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>The attributes the app's code reads back: id, visibility, enabled, texts, the keyboard's action, images.</summary>
        void Apply(View v, XElement e)
        {
            var text = v as TextView;
            foreach (XAttribute a in e.Attributes())
            {
                // Only android: attributes are applied, and of those only the cases below; layout
                // parameters, styles and every other attribute are ignored, whereas Android's
                // inflater applies them all.
                if (a.Name.Namespace != AndroidNs) continue;
                string value = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id": v.Id = IdOf(value); break;
                    case "visibility": v.Visibility = Visibility(value); break;
                    case "enabled": v.Enabled = value != "false"; break;
                    case "text":
                        if (text != null) text.Text = ResolveText(value);
                        break;
                    case "hint":
                        if (text != null) text.Hint = ResolveText(value);
                        else if (v is Android.Support.V7.Widget.SearchView) ((Android.Support.V7.Widget.SearchView)v).QueryHint = ResolveText(value);
                        break;
                    case "inputType":
                        if (text != null) text.Password = value.Contains("Password") && !value.Contains("VisiblePassword");
                        break;
                    case "imeOptions":
                        if (text != null) text.ImeOptions = ImeActionFrom(value);
                        break;
                    case "src":
                        if (v is ImageView) ((ImageView)v).Drawable = new ResourceDrawable(value.Substring(value.IndexOf('/') + 1));
                        break;
                    case "drawableLeft":
                    case "drawableStart":
                        if (text != null) text.Compound[0] = new ResourceDrawable(value.Substring(value.IndexOf('/') + 1));
                        break;
                }
            }
        }

        static ImeAction ImeActionFrom(string value)
        {
            switch (value.Split('|')[0])
            {
                case "actionDone": return ImeAction.Done;
                case "actionNext": return ImeAction.Next;
                case "actionSearch": return ImeAction.Search;
                case "actionGo": return ImeAction.Go;
                case "actionSend": return ImeAction.Send;
                default: return ImeAction.Unspecified;
            }
        }

        // --- menus ---
        /// <summary>Adds the menu's visible items (also those inside groups), in their order.</summary>
        public void InflateMenu(int menuId, MenuImpl menu)
        {
            AddItems(XDocument.Load(FileOf(menuId, "Menu", "menu")).Root, menu);
        }

        void AddItems(XElement parent, MenuImpl menu)
        {
            foreach (XElement e in parent.Elements())
            {
                if (e.Name.LocalName == "group") { AddItems(e, menu); continue; }
                // Items marked visible="false" are left out of the menu altogether, whereas
                // Android's MenuInflater adds them and only hides them, so FindItem cannot reach
                // them here.
                if (e.Name.LocalName != "item" || (string)e.Attribute(AndroidNs + "visible") == "false") continue;
                XAttribute idAttr = e.Attribute(AndroidNs + "id");
                int order;
                int.TryParse((string)e.Attribute(AndroidNs + "orderInCategory"), out order);
                menu.Add(idAttr == null ? 0 : IdOf(idAttr.Value), order, ResolveText((string)e.Attribute(AndroidNs + "title")) ?? "");
            }
        }
    }
}
