// Stand-in for Android's resource system (the R table, AssetManager and the XML layout and menu
// inflaters): ids come from the app's Resource class (Resource.Id.name, Resource.Layout.name, ...),
// values from Resources/values/*.xml, layouts and menus from Resources/layout and Resources/menu,
// all beside the app's assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View.Menu;

namespace Android.Content.Res
{
    public sealed class ResourceTable
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace app = "http://schemas.android.com/apk/res-auto";

        readonly string folder;
        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>();
        readonly Dictionary<string, XElement> files = new Dictionary<string, XElement>();
        readonly Dictionary<int, XElement> linked = new Dictionary<int, XElement>();

        /// <summary>Reads the app's resource ids and fills Resources.System from values/.</summary>
        public ResourceTable(Assembly application)
        {
            folder = Path.Combine(Path.GetDirectoryName(application.Location), "Resources");
            var resource = application.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in resource.GetNestedTypes())
            {
                var names = new Dictionary<string, int>();
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                {
                    names[field.Name] = (int)field.GetRawConstantValue();
                }
                ids[kind.Name switch { "Animation" => "anim", "Dimension" => "dimen", _ => kind.Name.ToLowerInvariant() }] = names;
            }
            ids["id"]["home"] = Android.Resource.Id.Home;
            foreach (var type in typeof(View).Assembly.GetTypes().Concat(application.GetTypes()).Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(new[] { typeof(Context) }) != null))
            {
                viewTypes[type.FullName.ToLowerInvariant()] = type;
                if (type.Namespace == "Android.Widget" || type.Namespace == "Android.Views" || type.Namespace == "Android.Webkit")
                {
                    viewTypes[type.Name.ToLowerInvariant()] = type;
                }
            }
            LoadValues(Resources.System);
        }

        /// <summary>The value of Resource.{kind}.{name}; 0 when the app has none.</summary>
        public int Id(string kind, string name) => ids.TryGetValue(kind, out var names) && names.TryGetValue(name, out var id) ? id : 0;

        /// <summary>The name of a view id (Resource.Id), or null.</summary>
        public string IdName(int id) => id == -1 ? null : ids["id"].FirstOrDefault(p => p.Value == id).Key;

        /// <summary>The name of a resource of a kind (drawable, layout, ...), or null.</summary>
        public string Name(string kind, int id) => ids.TryGetValue(kind, out var names) ? names.FirstOrDefault(p => p.Value == id).Key : null;

        // "@+id/name", "@string/name", ...; anything else is a literal.
        int Reference(string value)
        {
            // Ids come only from the app's Resource constants. A "+" never creates an id, and a
            // framework reference such as "@android:id/x" looks up the kind "android:id", finds
            // nothing and throws, whereas Android would resolve it.
            var parts = value.TrimStart('@', '+').Split('/');
            var id = Id(parts[0], parts[parts.Length - 1]);
            if (id == 0)
            {
                throw new InvalidOperationException("No resource " + value + " in the app's Resource class.");
            }
            return id;
        }

        string Text(string value, Resources resources) => value != null && value.StartsWith("@string/") ? resources.GetString(Reference(value)) : value;

        void LoadValues(Resources resources)
        {
            var values = Path.Combine(folder, "values");
            var elements = Directory.Exists(values) ? Directory.GetFiles(values, "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements()).ToList() : new List<XElement>();
            foreach (var e in elements)
            {
                var name = (string)e.Attribute("name");
                switch (e.Name.LocalName)
                {
                    case "string":
                        resources.Strings[Reference("@string/" + name)] = Unescape(e.Value);
                        if (e.Elements("a").Any())
                        {
                            linked[Reference("@string/" + name)] = e;
                        }
                        break;
                    case "string-array":
                    case "array":
                        resources.StringArrays[Reference("@array/" + name)] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                        break;
                    case "color":
                        resources.Colors[Reference("@color/" + name)] = Color(e.Value.Trim());
                        break;
                    case "dimen":
                        // The unit is dropped and no density is applied, so "16dp", "16sp" and
                        // "16px" all store 16, whereas Android's getDimension scales dp and sp.
                        resources.Dimensions[Reference("@dimen/" + name)] = float.Parse(new string(e.Value.Trim().TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture);
                        break;
                }
            }
            // Strings may name other strings.
            foreach (var e in elements.Where(e => e.Name.LocalName == "string" && e.Value.StartsWith("@string/")))
            {
                resources.Strings[Reference("@string/" + (string)e.Attribute("name"))] = Text(e.Value, resources);
            }
        }

        // A string with <a href> markup becomes styled text with a URLSpan over each link (what getText gives on Android).
        static SpannableStringBuilder Linked(XElement e)
        {
            var text = "";
            var links = new List<(string Url, int Start, int End)>();
            foreach (var node in e.Nodes())
            {
                var part = node is XElement a ? a.Value : node.ToString();
                if (node is XElement link && link.Name.LocalName == "a")
                {
                    links.Add(((string)link.Attribute("href"), text.Length, text.Length + part.Length));
                }
                text += part;
            }
            var styled = new SpannableStringBuilder(text);
            links.ForEach(l => styled.SetSpan(new Android.Text.Style.URLSpan(l.Url), l.Start, l.End, SpanTypes.ExclusiveExclusive));
            return styled;
        }

        static string Unescape(string text) => text.Trim().Trim('"').Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

        static int Color(string hex)
        {
            var argb = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            return (int)(hex.Length <= 7 ? argb | 0xFF000000 : argb);
        }

        XElement File(string kind, int id)
        {
            var name = ids[kind].FirstOrDefault(p => p.Value == id).Key ?? throw new InvalidOperationException("No " + kind + " resource with id " + id + ".");
            var path = Path.Combine(folder, kind, name + ".xml");
            if (!files.TryGetValue(path, out var root))
            {
                root = files[path] = XDocument.Load(path).Root;
            }
            return root;
        }

        public View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var element = File("layout", layoutId);
            if (element.Name.LocalName == "merge")
            {
                // Android throws when a merge layout has no root or attachToRoot is false. Here
                // the children are added to root whatever attachToRoot says, and with a null root
                // they are built unattached and null is returned.
                element.Elements().ToList().ForEach(e => Build(context, e, root));
                return root;
            }
            var view = Build(context, element, root != null && attachToRoot ? root : null);
            return root != null && attachToRoot ? root : view;
        }

        View Build(Context context, XElement element, ViewGroup parent)
        {
            var tag = element.Name.LocalName;
            if (tag == "include")
            {
                var included = Inflate(context, Reference((string)element.Attribute("layout")), parent, parent != null);
                var top = parent == null ? included : parent.GetChildAt(parent.ChildCount - 1);
                if (element.Attribute(android + "id") is XAttribute includeId)
                {
                    top.Id = Reference(includeId.Value);
                }
                return top;
            }
            // A tag is matched to a .NET view type by its lowercased full name, or by its bare
            // name for Android.Widget, Android.Views and Android.Webkit. A Java package tag such
            // as com.google.android.material.tabs.TabLayout matches once "com." is dropped.
            if (!viewTypes.TryGetValue(tag.ToLowerInvariant(), out var type) && !viewTypes.TryGetValue(tag.ToLowerInvariant().Replace("com.google.", "google."), out type))
            {
                throw new InvalidOperationException("No view class for the layout tag <" + tag + ">.");
            }
            var view = (View)Activator.CreateInstance(type, context);
            var resources = context?.Resources ?? Resources.System;
            // Only the attributes listed below are applied. Sizes, margins, padding, gravity,
            // styles and any other attributes are ignored, whereas Android applies them.
            foreach (var attribute in element.Attributes().Where(a => a.Name.Namespace == android || a.Name.Namespace == app))
            {
                var value = attribute.Value;
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        view.Id = Reference(value);
                        break;
                    case "visibility":
                        view.Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                        break;
                    case "enabled":
                        view.Enabled = value != "false";
                        break;
                    case "text" when view is TextView text:
                        text.Text = Text(value, resources);
                        if (value.StartsWith("@string/") && linked.TryGetValue(Reference(value), out var marked))
                        {
                            text.TextFormatted = Linked(marked);
                        }
                        break;
                    case "hint" when view is TextView text:
                        text.Hint = Text(value, resources);
                        break;
                    case "inputType" when view is TextView text:
                        text.InputType = value.Contains("Password") ? InputTypes.ClassText | InputTypes.TextVariationPassword
                            : value.Contains("number") ? InputTypes.ClassNumber : value.Contains("phone") ? InputTypes.ClassPhone : InputTypes.ClassText;
                        break;
                    case "checked" when view is CompoundButton button:
                        button.Checked = value == "true";
                        break;
                    case "src" when view is ImageView image:
                        image.SetImageResource(Id("drawable", value.Split('/').Last()));
                        break;
                    case "menu" when view is Google.Android.Material.BottomNavigation.BottomNavigationView navigation:
                        InflateMenu(Reference(value), navigation.Menu);
                        for (var i = 0; i < navigation.Menu.Size(); i++)
                        {
                            navigation.MenuView.AddView(new Google.Android.Material.BottomNavigation.BottomNavigationItemView(context, (MenuItemImpl)navigation.Menu.GetItem(i)));
                        }
                        break;
                }
            }
            // The XML's layout_width and layout_height are never read. A child of a RelativeLayout
            // always ends with a MatchParent width and a WrapContent height.
            if (parent is RelativeLayout)
            {
                view.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            }
            parent?.AddView(view);
            if (parent is RelativeLayout)
            {
                view.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            }
            foreach (var child in element.Elements())
            {
                Build(context, child, view as ViewGroup ?? throw new InvalidOperationException("<" + tag + "> cannot hold views."));
            }
            return view;
        }

        public void InflateMenu(int menuId, IMenu menu)
        {
            foreach (var item in File("menu", menuId).Descendants("item"))
            {
                // Only id, title and visible are read, and order follows position in the file.
                // Icons, groups, checkable state and submenus are ignored, and titles resolve
                // against Resources.System rather than the context's resources.
                var added = menu.Add(0, Reference((string)item.Attribute(android + "id")), menu.Size(), Text((string)item.Attribute(android + "title") ?? "", Resources.System));
                added.SetVisible((string)item.Attribute(android + "visible") != "false");
            }
        }
    }
}
