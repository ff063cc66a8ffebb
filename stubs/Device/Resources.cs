// Device host (stand-in for the phone): the app's resources. Ids map to names through the app's Resource class;
// values come from Resources/values*/, layouts from Resources/layout/, menus from Resources/menu/ in the app's output folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Path = System.IO.Path;
using Orientation = Android.Widget.Orientation;

namespace Device
{
    // Resource ids <-> (type, name), and the values behind them.
    public sealed class ResourceTable
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        // Resource class kinds -> folder type names used in "@type/name" references.
        static readonly Dictionary<string, string> Kinds = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            ["Layout"] = "layout", ["Id"] = "id", ["String"] = "string", ["Color"] = "color", ["Dimension"] = "dimen",
            ["Integer"] = "integer", ["Boolean"] = "bool", ["Array"] = "array", ["Menu"] = "menu", ["Raw"] = "raw",
            ["Style"] = "style", ["Drawable"] = "drawable", ["Attribute"] = "attr", ["Animation"] = "anim", ["Xml"] = "xml",
            ["Plurals"] = "plurals", ["Mipmap"] = "mipmap",
        };

        // Per kind, as kinds may share numbers (the Designer pieces come from different builds).
        readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static readonly string[] ValueKinds = { "string", "color", "dimen", "integer", "bool", "array" };
        readonly Dictionary<(string Type, string Name), int> ids = new Dictionary<(string, string), int>();
        readonly Dictionary<(string Type, string Name), int> framework = new Dictionary<(string, string), int>();
        readonly Dictionary<string, Dictionary<(string Type, string Name), XElement>> valuesByQualifier = new Dictionary<string, Dictionary<(string, string), XElement>>();

        public string ResourcesDir { get; }

        public ResourceTable(Type resourceClass, string resourcesDir)
        {
            ResourcesDir = resourcesDir;
            Collect(resourceClass, (kind, name, id) =>
            {
                if (!names.TryGetValue(kind, out var byId)) names[kind] = byId = new Dictionary<int, string>();
                byId.TryAdd(id, name);
                ids.TryAdd((kind, name), id);
            });
            Collect(typeof(Android.Resource), (kind, name, id) => framework.TryAdd((kind, Key(name)), id));
            foreach (var dir in Directory.Exists(resourcesDir) ? Directory.GetDirectories(resourcesDir, "values*") : new string[0])
            {
                var qualifier = Path.GetFileName(dir).Length > 6 ? Path.GetFileName(dir).Substring(7) : "";
                var table = new Dictionary<(string, string), XElement>();
                foreach (var file in Directory.GetFiles(dir, "*.xml"))
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        var type = ValueType(e);
                        var name = (string)e.Attribute("name");
                        if (type != null && name != null) table[(type, name)] = e;
                    }
                valuesByQualifier[qualifier.ToLowerInvariant()] = table;
            }
        }

        static void Collect(Type resourceClass, Action<string, string, int> add)
        {
            foreach (var nested in resourceClass.GetNestedTypes(BindingFlags.Public))
            {
                if (!Kinds.TryGetValue(nested.Name, out var kind)) continue;
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (f.FieldType == typeof(int)) add(kind, f.Name, (int)f.GetValue(null));
            }
        }

        static string Key(string name) => name.Replace("_", "").ToLowerInvariant();

        static string ValueType(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "string": return "string";
                case "color": return "color";
                case "dimen": return "dimen";
                case "integer": return "integer";
                case "bool": return "bool";
                case "string-array": case "integer-array": case "array": return "array";
                case "style": return "style";
                case "plurals": return "plurals";
                case "item": return (string)e.Attribute("type");
                default: return null;
            }
        }

        // The name of resource 'id' of the given kind ("layout", "id", "attr"...), or null.
        public string NameOf(int id, string type) => names.TryGetValue(type, out var byId) && byId.TryGetValue(id, out var n) ? n : null;
        public string IdName(int id) => NameOf(id, "id");

        public int IdOf(string type, string name) => ids.TryGetValue((type, name), out var id) ? id : 0;

        // "@+id/x", "@id/x", "@string/y", "@android:id/text1" -> resource id, or null when it is no reference.
        public int? ParseReference(string reference)
        {
            // A reference starting with '?' is looked up here as a plain resource id of that type
            // and name, unlike Android, which resolves '?attr/x' through the current theme.
            if (string.IsNullOrEmpty(reference) || (reference[0] != '@' && reference[0] != '?')) return null;
            var r = reference.Substring(1).TrimStart('+');
            bool android = r.StartsWith("android:");
            if (android) r = r.Substring(8);
            int slash = r.IndexOf('/');
            if (slash < 0) return null;
            string type = r.Substring(0, slash), name = r.Substring(slash + 1);
            if (android) return framework.TryGetValue((type, Key(name)), out var f) ? f : (int?)null;
            return ids.TryGetValue((type, name), out var id) ? id : (int?)null;
        }

        // The value behind an id: string, Color, float (pixels), int, bool, string[]/int[]; null for other kinds.
        public object Resolve(int id)
        {
            foreach (var kind in ValueKinds)
            {
                var name = NameOf(id, kind);
                var e = name == null ? null : Lookup(kind, name);
                if (e != null) return Value(kind, e);
            }
            // Framework resources give a value here only for the colours transparent, black and
            // white; any other framework id resolves to null, unlike Android, which has values for
            // all of them.
            foreach (var kv in framework) if (kv.Value == id && kv.Key.Type == "color") return FrameworkColor(kv.Key.Name);
            return null;
        }

        object Value(string kind, XElement e)
        {
            switch (kind)
            {
                case "string": return Text(e);
                case "color": return ParseColor(e.Value.Trim());
                case "dimen": return ParseDimension(e.Value.Trim());
                case "integer": return RefOr(e.Value.Trim(), v => int.Parse(v, CultureInfo.InvariantCulture));
                case "bool": return RefOr(e.Value.Trim(), v => bool.Parse(v));
                case "array":
                    var items = e.Elements("item").Select(i => i.Value.Trim()).ToList();
                    if (e.Name.LocalName == "integer-array") return items.Select(v => Convert.ToInt32(RefOr(v, s => int.Parse(s, CultureInfo.InvariantCulture)))).ToArray();
                    return items.Select(v => Convert.ToString(RefOr(v, s => Unescape(s)), CultureInfo.InvariantCulture)).ToArray();
                default: return null;
            }
        }

        // The locale's values-xx first, then values.
        XElement Lookup(string type, string name)
        {
            var locale = Java.Util.Locale.Default;
            // Only the locale's folders (language plus region, then language) and the unqualified
            // values folder are searched. Folders such as values-v21 are loaded but never chosen,
            // unlike Android, which also matches qualifiers such as API level, screen size or
            // night mode.
            foreach (var q in new[] { locale.Language + "-r" + locale.Country, locale.Language, "" })
                if (valuesByQualifier.TryGetValue(q.ToLowerInvariant(), out var t) && t.TryGetValue((type, name), out var e)) return e;
            return null;
        }

        object RefOr(string value, Func<string, object> parse)
        {
            var r = ParseReference(value);
            return r.HasValue ? Resolve(r.Value) : parse(value);
        }

        string Text(XElement e)
        {
            var v = e.Value;
            var r = ParseReference(v.Trim());
            return r.HasValue ? Resolve(r.Value) as string : Unescape(v);
        }

        static string Unescape(string v)
        {
            v = v.Trim();
            if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"') v = v.Substring(1, v.Length - 2);
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < v.Length; i++)
            {
                char c = v[i];
                if (c == '\\' && i + 1 < v.Length)
                {
                    char x = v[++i];
                    sb.Append(x == 'n' ? '\n' : x == 't' ? '\t' : x);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        object ParseColor(string v)
        {
            var r = ParseReference(v);
            if (r.HasValue) return Resolve(r.Value);
            if (v.StartsWith("#") && (v.Length == 4 || v.Length == 5))
                v = "#" + string.Concat(v.Substring(1).Select(c => new string(c, 2)));
            return Color.ParseColor(v);
        }

        static object FrameworkColor(string key) =>
            key == "transparent" ? Color.Transparent : key == "black" ? Color.Black : key == "white" ? Color.White : (object)null;

        // A dimension in pixels ("12dp", "14sp", "3px"), as Resources.GetDimension gives it.
        public object ParseDimension(string v)
        {
            var r = ParseReference(v);
            if (r.HasValue) return Resolve(r.Value);
            int end = v.Length;
            while (end > 0 && char.IsLetter(v[end - 1])) end--;
            if (!float.TryParse(v.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out var n)) return null;
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            switch (v.Substring(end))
            {
                case "dp": case "dip": return TypedValue.ApplyDimension(ComplexUnitType.Dip, n, m);
                case "sp": return TypedValue.ApplyDimension(ComplexUnitType.Sp, n, m);
                case "pt": return TypedValue.ApplyDimension(ComplexUnitType.Pt, n, m);
                case "in": return TypedValue.ApplyDimension(ComplexUnitType.In, n, m);
                case "mm": return TypedValue.ApplyDimension(ComplexUnitType.Mm, n, m);
                default: return n;
            }
        }

        // Resources/<folder>/<name>.* matched case-insensitively.
        public string FindFile(string folder, string name)
        {
            var dir = Path.Combine(ResourcesDir, folder);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsAndroidNs(XName n) => n.NamespaceName == AndroidNs;
    }

    // The attributes a layout tag was written with.
    public sealed class AttributeSet : Java.Lang.Object, IAttributeSet, IResourceReferenceResolver
    {
        readonly List<XAttribute> attrs;
        readonly ResourceTable table;

        public AttributeSet(XElement element, ResourceTable table)
        {
            attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            this.table = table;
        }

        public int AttributeCount => attrs.Count;
        public string GetAttributeName(int index) => attrs[index].Name.LocalName;
        public string GetAttributeValue(int index) => attrs[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) =>
            attrs.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;

        // App attributes (Resource.Attribute.x) are written as app:x / custom namespaces; framework ones as android:x.
        public string GetAttributeValueByResource(int attrId)
        {
            var name = table.NameOf(attrId, "attr");
            if (name == null) return null;
            return (attrs.FirstOrDefault(a => a.Name.LocalName == name && !ResourceTable.IsAndroidNs(a.Name))
                    ?? attrs.FirstOrDefault(a => a.Name.LocalName == name))?.Value;
        }

        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue)
        {
            var v = GetAttributeValue(namespaceUri, attribute);
            if (v == null) return defaultValue;
            var r = ResolveReference(v);
            // Only decimal numbers parse here, unlike Android's XML attribute sets, which also
            // read values written as hex ("0x1F") or with a leading '#'.
            return r is int i ? i : int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var p) ? p : defaultValue;
        }

        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue)
        {
            var v = GetAttributeValue(namespaceUri, attribute);
            if (v == null) return defaultValue;
            var r = ResolveReference(v);
            return r is bool b ? b : bool.TryParse(v, out var p) ? p : defaultValue;
        }

        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
        {
            var v = GetAttributeValue(namespaceUri, attribute);
            return v == null ? defaultValue : table.ParseReference(v) ?? defaultValue;
        }

        public object ResolveReference(string reference)
        {
            var id = table.ParseReference(reference);
            return id.HasValue ? table.Resolve(id.Value) : reference;
        }

        public int? ResolveId(string reference) => table.ParseReference(reference);
    }

    // Builds view trees from Resources/layout/*.axml and fills menus from Resources/menu/*.xml.
    public sealed class Inflater
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly XName AId = XName.Get("id", AndroidNs);
        readonly ResourceTable table;
        readonly Dictionary<string, Type> classes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static readonly string[] WidgetNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        public Inflater(ResourceTable table, IEnumerable<Assembly> assemblies)
        {
            this.table = table;
            foreach (var asm in assemblies)
                foreach (var t in SafeTypes(asm))
                {
                    if (!t.IsClass || t.IsAbstract || t.FullName == null) continue;
                    classes.TryAdd(t.FullName.Replace('+', '$'), t);
                    var reg = t.GetCustomAttribute<RegisterAttribute>(false);
                    if (reg?.Name != null) classes[reg.Name.Replace('/', '.')] = t;
                }
        }

        static IEnumerable<Type> SafeTypes(Assembly asm)
        {
            try { return asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        // A class by its Java name: Register name, or namespace + class name in any case; plain widgets by short name.
        public Type FindClass(string name)
        {
            if (name.Contains('.')) return classes.TryGetValue(name, out var t) ? t : null;
            foreach (var ns in WidgetNamespaces) if (classes.TryGetValue(ns + name, out var w)) return w;
            return null;
        }

        // Like Android's inflate(resource, root, false): with a parent, the root view gets the parent's layout params.
        public View Inflate(Context context, int layoutId, ViewGroup parent)
        {
            var name = table.NameOf(layoutId, "layout")
                ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + layoutId.ToString("x"));
            var file = table.FindFile("layout", name)
                ?? throw new Android.Content.Res.Resources.NotFoundException("layout/" + name);
            var root = XDocument.Load(file).Root;
            // With a parent, the merge children are added to that parent even though this method
            // stands for inflate(resource, root, false). Android throws for a merge root unless
            // attachToRoot is true.
            if (root.Name.LocalName == "merge")
            {
                if (parent == null) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root");
                foreach (var c in root.Elements()) AddChild(context, c, parent);
                return parent;
            }
            var view = Create(context, root);
            if (parent != null && view.Attributes != null) view.LayoutParameters = parent.GenerateLayoutParams(view.Attributes);
            return view;
        }

        // A child tag: the view is made, then added to its parent (which gives it layout params from its attributes).
        void AddChild(Context context, XElement e, ViewGroup parent)
        {
            switch (e.Name.LocalName)
            {
                case "include": Include(context, e, parent); return;
                // The tag is skipped, unlike Android, which gives focus to the parent view it is
                // placed in.
                case "requestFocus": return;
            }
            parent.AddView(Create(context, e));
        }

        // <include layout=...>: the tag's id, visibility and layout size override the included root's.
        void Include(Context context, XElement e, ViewGroup parent)
        {
            var layout = table.ParseReference((string)e.Attribute("layout")) ?? 0;
            var view = Inflate(context, layout, parent);
            if (view == parent) return;
            var attrs = new AttributeSet(e, table);
            if (attrs.ResolveId((string)e.Attribute(AId)) is int id) view.Id = id;
            switch ((string)e.Attribute(XName.Get("visibility", AndroidNs)))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }
            if (e.Attribute(XName.Get("layout_width", AndroidNs)) != null) view.LayoutParameters = parent.GenerateLayoutParams(attrs);
            parent.AddView(view);
        }

        // Creates the view for one tag with its (Context, IAttributeSet) constructor (the view reads its attributes there),
        // then its children, then OnFinishInflate.
        View Create(Context context, XElement e)
        {
            var tag = e.Name.LocalName;
            if (tag == "fragment") return Fragment(context, e);
            if (tag == "view") tag = (string)e.Attribute("class");
            var type = FindClass(tag) ?? throw new InvalidOperationException("Binary XML: Error inflating class " + tag);
            var attrs = new AttributeSet(e, table);
            View view;
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                // When the type has no (Context, IAttributeSet) constructor, the view is made with
                // its (Context) one and never sees the tag's attributes, unlike Android, which
                // throws when a class used in a layout lacks the two-argument constructor.
                view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs })
                    : (View)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException x) { throw new InvalidOperationException("Binary XML: Error inflating class " + tag, x.InnerException); }
            Background(view, attrs, e);
            if (view is ViewGroup g) foreach (var c in e.Elements()) AddChild(context, c, g);
            view.FinishInflate();
            return view;
        }

        // <fragment android:name android:id>: the fragment is created and added to the activity in a holder at its place.
        View Fragment(Context context, XElement e)
        {
            var name = (string)e.Attribute(XName.Get("name", AndroidNs)) ?? (string)e.Attribute("class");
            var type = FindClass(name) ?? throw new InvalidOperationException("Binary XML: Error inflating class fragment " + name);
            // The holder, a FrameLayout carrying the tag's attributes, stays in the tree with the
            // fragment's view inside it, unlike Android, where the fragment's own view takes the
            // tag's place. Outside a support FragmentActivity, an empty holder is returned and no
            // fragment is created.
            var holder = new FrameLayout(context, new AttributeSet(e, table));
            if (context is Android.Support.V4.App.FragmentActivity activity)
            {
                var fragment = (Android.Support.V4.App.Fragment)Activator.CreateInstance(type);
                var tx = activity.SupportFragmentManager.BeginTransaction();
                tx.Add(holder, fragment, (string)e.Attribute(XName.Get("tag", AndroidNs)));   // the stand-in's internal: into this container
                tx.Commit();
            }
            return holder;
        }

        // android:background as a colour (the stand-in's views do not read it themselves).
        void Background(View view, AttributeSet attrs, XElement e)
        {
            if (!(e.Attribute(XName.Get("background", AndroidNs))?.Value is string bg) || view.Background != null) return;
            var v = attrs.ResolveReference(bg);
            if (v is Color c) view.Background = new ColorDrawable(c);
            else if (v is string s && s.StartsWith("#")) view.Background = new ColorDrawable(Color.ParseColor(s));
            else if (table.ParseReference(bg) is int rid && rid != 0) view.Background = new ResourceDrawable(rid);
        }

        // Fills a menu from Resources/menu/<name>.xml: items, groups, sub-menus, action views and providers.
        public void InflateMenu(Context context, int menuId, IMenu menu)
        {
            var name = table.NameOf(menuId, "menu");
            var file = name == null ? null : table.FindFile("menu", name);
            if (file == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + menuId.ToString("x"));
            FillMenu(context, XDocument.Load(file).Root, menu, 0);
        }

        void FillMenu(Context context, XElement root, IMenu menu, int group)
        {
            foreach (var e in root.Elements())
            {
                string A(string name) => (string)e.Attribute(XName.Get(name, AndroidNs));
                string App(string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name && !ResourceTable.IsAndroidNs(a.Name))?.Value;
                // Only the group's id is taken; its android:visible, android:enabled and
                // android:checkableBehavior are not applied to the items, unlike Android's menu
                // inflater, which applies them to every item in the group.
                if (e.Name.LocalName == "group") { FillMenu(context, e, menu, table.ParseReference(A("id")) ?? 0); continue; }
                if (e.Name.LocalName != "item") continue;
                int id = table.ParseReference(A("id")) ?? 0;
                int order = int.TryParse(A("orderInCategory"), out var o) ? o : 0;
                var title = A("title") is string tt ? Convert.ToString(table.ParseReference(tt) is int tid ? table.Resolve(tid) : tt, CultureInfo.InvariantCulture) : null;
                var sub = e.Element("menu");
                IMenuItem item;
                if (sub != null)
                {
                    var subMenu = menu.AddSubMenu(group, id, order, title);
                    FillMenu(context, sub, subMenu, 0);
                    item = subMenu.Item;
                }
                else item = menu.Add(group, id, order, title);
                if (A("visible") == "false") item.SetVisible(false);
                if (A("enabled") == "false") item.SetEnabled(false);
                if (A("checkable") == "true") item.SetCheckable(true);
                if (A("checked") == "true") item.SetChecked(true);
                if (A("icon") is string icon && table.ParseReference(icon) is int iconId && iconId != 0) item.SetIcon(new ResourceDrawable(iconId));
                var show = App("showAsAction") ?? A("showAsAction");
                if (show != null) item.SetShowAsAction(ParseShowAs(show));
                if (App("actionViewClass") is string viewClass)
                {
                    if (item is MenuItem mi) mi.ActionViewClass = viewClass;
                    var vt = FindClass(viewClass);
                    // An action view class is built with its (Context) constructor and gets no
                    // attributes. A class name that is not found leaves the item without an action
                    // view here, where Android throws.
                    if (vt != null) item.SetActionView((View)Activator.CreateInstance(vt, context));
                }
                if (App("actionLayout") is string actionLayout && table.ParseReference(actionLayout) is int layoutId && layoutId != 0)
                    item.SetActionView(Inflate(context, layoutId, null));
                if (App("actionProviderClass") is string providerClass)
                {
                    if (item is MenuItem mi) mi.ActionProviderClass = providerClass;
                    var pt = FindClass(providerClass);
                    var provider = pt == null ? null : Activator.CreateInstance(pt, context);
                    if (provider is ActionProvider p) item.SetActionProvider(p);
                    else if (provider is Java.Lang.Object jp && item is MenuItem m) m.SupportActionProvider = jp;
                }
            }
        }

        static ShowAsAction ParseShowAs(string v)
        {
            ShowAsAction r = ShowAsAction.Never;
            foreach (var p in v.Split('|'))
                switch (p.Trim())
                {
                    case "ifRoom": r |= ShowAsAction.IfRoom; break;
                    case "always": r |= ShowAsAction.Always; break;
                    case "withText": r |= ShowAsAction.WithText; break;
                    case "collapseActionView": r |= ShowAsAction.CollapseActionView; break;
                }
            return r;
        }
    }
}
