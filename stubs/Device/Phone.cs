// The device (stand-in host): boots the app as Android does ([Application] class, then the
// [Activity(MainLauncher = true)] activity) on the Android stand-in's runtime (ActivityThread,
// ResourceTable), then runs the text screen: it prints the front screen whenever the UI thread is
// idle and takes the commands tap, type, check, pick, seek, menu, finger, back, show and quit from stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View.Menu;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomNavigation;

namespace Device
{
    public sealed class Phone
    {
        readonly ActivityThread thread;
        readonly ConditionalWeakTable<Activity, MenuBuilder> menus = new ConditionalWeakTable<Activity, MenuBuilder>();

        Phone(ActivityThread thread)
        {
            this.thread = thread;
        }

        public bool Exited => thread.Exited;

        public static int Main(string[] args)
        {
            var i = Array.IndexOf(args, "--data");
            var data = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR");
            data = Path.GetFullPath(string.IsNullOrEmpty(data) ? Path.Combine(Path.GetTempPath(), "solrafen-device-" + Guid.NewGuid().ToString("N")) : data);
            // The screen goes to stdout; what the app itself writes (its log) goes to stderr.
            var screen = Console.Out;
            Console.SetOut(Console.Error);
            Console.Error.WriteLine("device: data folder " + data);
            var phone = Boot(data);
            screen.Write(phone.Screen());
            for (string line; !phone.Exited && (line = Console.ReadLine()?.Trim()) != null && line != "quit";)
            {
                if (line.Length > 0 && !line.StartsWith("#"))
                {
                    screen.WriteLine("> " + line);
                    screen.Write(phone.Run(line));
                    screen.Flush();
                }
            }
            phone.Quit();
            return 0;
        }

        /// <summary>Stops the device's UI thread.</summary>
        public void Quit() => thread.Quit();

        /// <summary>Starts the app on a data folder (an empty one is a first launch) and waits for its first screen.</summary>
        public static Phone Boot(string dataFolder, string appAssembly = "SolraFen.Droid")
        {
            Directory.CreateDirectory(dataFolder);
            // The phone's locale: a US provider's customer (dates and amounts as en-US).
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            // The app's own files (System.Environment's special folders) live in the data folder too.
            foreach (var name in new[] { "SOLRAFEN_DATA_DIR", "XDG_CONFIG_HOME", "XDG_DATA_HOME" })
            {
                Environment.SetEnvironmentVariable(name, dataFolder);
            }
            Context.DataDirectory = dataFolder;
            var app = Assembly.Load(appAssembly);
            var manifest = XDocument.Load(Path.Combine(Path.GetDirectoryName(app.Location), "Properties", "AndroidManifest.xml"));
            Context.ManifestPackage = (string)manifest.Root.Attribute("package");

            (Instrumentation.Current as ActivityThread)?.Quit();
            var thread = new ActivityThread(new ResourceTable(app));
            Instrumentation.Current = thread;
            var applicationType = app.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            thread.Send(() =>
            {
                var application = (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                application.OnCreate();
                thread.ExecStartActivity(application, new Intent(application, launcher) { Action = "android.intent.action.MAIN" }, -1);
            });
            thread.WaitForIdle();
            return new Phone(thread);
        }

        /// <summary>Runs one command line, waits until the app is idle and returns what the screen then shows.</summary>
        public string Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string error = null;
            thread.Send(() => error = Execute(words, line));
            thread.WaitForIdle();
            return (error == null ? "" : "error: " + error + "\n") + Screen();
        }

        string Execute(string[] words, string line)
        {
            var front = thread.Front;
            if (front == null)
            {
                return "no app on screen";
            }
            var activity = front.Activity;
            var picker = front.Dialogs.LastOrDefault(d => d.Value is DatePickerDialog);
            if (words[0] == "type" && words.Length == 3 && words[1] == "date" && picker.Value is DatePickerDialog dates)
            {
                if (!DateTime.TryParse(words[2], out var date))
                {
                    return "not a date: " + words[2];
                }
                var ms = new DateTimeOffset(DateTime.SpecifyKind(date.Date, DateTimeKind.Local)).ToUnixTimeMilliseconds();
                if (dates.DatePicker.MinDate != 0 && ms < dates.DatePicker.MinDate || dates.DatePicker.MaxDate != 0 && ms > dates.DatePicker.MaxDate)
                {
                    return "date out of the picker's range: " + words[2];
                }
                ((DialogFragment)picker.Key).Dismiss();
                dates.Listener.OnDateSet(dates.DatePicker, date.Year, date.Month - 1, date.Day);
                return null;
            }
            var view = words.Length > 1 ? Find(words[1]) : null;
            if (words.Length > 1 && view == null && words[0] != "menu" && words[0] != "finger")
            {
                return "no view " + words[1] + " on screen";
            }
            switch (words[0])
            {
                case "show":
                    return null;
                case "back":
                    var dialog = front.Fragments.OfType<DialogFragment>().LastOrDefault(f => f.ContainerViewId == 0);
                    if (dialog != null)
                    {
                        if (dialog.Cancelable)
                        {
                            dialog.Dismiss();
                        }
                    }
                    else
                    {
                        activity.OnBackPressed();
                    }
                    return null;
                case "tap" when words.Length == 2:
                    // On Android a tap on linked text clicks the span under the finger; here, when
                    // the view takes no click, the first ClickableSpan in the text is clicked,
                    // whatever its position.
                    if (!view.PerformClick() && (view as TextView)?.TextFormatted is SpannableStringBuilder text)
                    {
                        text.Spans.Select(s => s.Span).OfType<ClickableSpan>().FirstOrDefault()?.OnClick(view);
                    }
                    return null;
                case "tap" when words.Length > 2 && int.TryParse(words[2], out var index):
                    var item = (view as ViewGroup)?.GetChildAt(index);
                    if (item == null)
                    {
                        return "no item " + index + " in " + words[1];
                    }
                    if (words.Length > 3)
                    {
                        var child = Visible(item, Id(words[3]));
                        if (child == null)
                        {
                            return "no view " + words[3] + " in item " + index;
                        }
                        child.PerformClick();
                    }
                    else if (view is AdapterView list)
                    {
                        // Android's list passes the adapter's item id as the last argument of an
                        // item click; here the position is passed for it as well.
                        list.PerformItemClick(item, index, index);
                    }
                    else
                    {
                        item.PerformClick();
                    }
                    return null;
                case "type" when view is TextView field:
                    field.RequestFocus();
                    // The whole text is set in one step, so text watchers see a single change
                    // instead of the per-key changes a device keyboard would produce.
                    field.Text = string.Join(" ", words.Skip(2));
                    return null;
                case "check" when view is CompoundButton box && words.Length == 3:
                    box.Checked = words[2] == "on";
                    return null;
                case "pick" when view is AdapterView spinner && words.Length == 3 && int.TryParse(words[2], out var entry):
                    spinner.SetSelection(entry);
                    return null;
                case "seek" when view is SeekBar bar && words.Length == 3 && int.TryParse(words[2], out var progress):
                    // On Android, SetProgress reports fromUser as false to the seek bar's change
                    // listener, while a drag by hand reports true, so listeners that act only on
                    // user changes do not fire here.
                    bar.SetProgress(progress, true);
                    return null;
                case "menu" when words.Length == 2:
                    var id = Id(words[1]);
                    var navigation = Views(front).OfType<BottomNavigationView>().FirstOrDefault(n => n.Menu.FindItem(id) != null);
                    if (navigation != null)
                    {
                        navigation.SelectedItemId = id;
                        return null;
                    }
                    if (id == Android.Resource.Id.Home && (activity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar?.Toolbar?.PerformNavigationClick() == true)
                    {
                        return null;
                    }
                    var menuItem = id == Android.Resource.Id.Home ? new MenuItemImpl(id, "") : OptionsMenu(activity)?.FindItem(id);
                    if (menuItem == null || !menuItem.IsVisible)
                    {
                        return "no menu item " + words[1];
                    }
                    activity.OnOptionsItemSelected(menuItem);
                    return null;
                case "finger" when words.Length == 2:
                    return FingerprintManagerCompat.Sensor.Touch(words[1] == "ok") ? null : "the fingerprint sensor is not reading";
                case "tap":
                case "type":
                case "check":
                case "pick":
                case "menu":
                case "finger":
                case "seek":
                    return "cannot " + line + (view == null ? "" : " (" + words[1] + ": " + view.GetType().Name + ")");
                default:
                    return "unknown command: " + line;
            }
        }

        int Id(string name) => thread.Table.Id("id", name);

        View Find(string name) => Roots(thread.Front).Select(r => Visible(r, Id(name))).FirstOrDefault(v => v != null);

        static View Visible(View view, int id)
        {
            if (view == null || view.Visibility != ViewStates.Visible || id == 0)
            {
                return null;
            }
            if (view.Id == id)
            {
                return view;
            }
            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                var found = Visible(group.GetChildAt(i), id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // The front activity's views, dialog fragments first (they are on top).
        static IEnumerable<View> Roots(ActivityRecord front) => front == null ? Enumerable.Empty<View>()
            : front.Fragments.Where(f => f.ContainerViewId == 0 && f.View != null).Select(f => f.View).Reverse().Append(front.Activity.ContentView);

        static IEnumerable<View> Views(ActivityRecord front) => Roots(front).SelectMany(Tree);

        static IEnumerable<View> Tree(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                foreach (var child in Tree(group.GetChildAt(i)))
                {
                    yield return child;
                }
            }
        }

        MenuBuilder OptionsMenu(Activity activity)
        {
            if (!menus.TryGetValue(activity, out var menu))
            {
                menu = new MenuBuilder();
                menus.Add(activity, menu);
                // The menu is built once per activity instance and kept; afterwards only
                // OnPrepareOptionsMenu runs on it, whereas on Android InvalidateOptionsMenu makes
                // OnCreateOptionsMenu run again.
                activity.OnCreateOptionsMenu(menu);
            }
            activity.OnPrepareOptionsMenu(menu);
            return menu;
        }

        /// <summary>The front screen as text: the activity and its title, then each visible view with an id.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            thread.Send(() =>
            {
                var front = thread.Front;
                if (front == null)
                {
                    text.AppendLine("app closed");
                    return;
                }
                var activity = front.Activity;
                var label = activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? activity.GetString(thread.Table.Id("string", "app_name"));
                text.AppendLine("== " + activity.GetType().Name + "  \"" + label + "\"");
                Print(text, activity.ContentView, "");
                foreach (var fragment in front.Fragments.Where(f => f.ContainerViewId == 0))
                {
                    text.AppendLine("-- " + fragment.GetType().Name);
                    Print(text, fragment.View, "");
                    if (front.Dialogs.TryGetValue(fragment, out var dialog) && dialog is DatePickerDialog picker)
                    {
                        text.AppendLine($"date  DatePicker  \"{picker.DatePicker.Year:D4}-{picker.DatePicker.Month + 1:D2}-{picker.DatePicker.DayOfMonth:D2}\"");
                    }
                }
                var items = Enumerable.Range(0, OptionsMenu(activity).Size()).Select(OptionsMenu(activity).GetItem).Where(m => m.IsVisible).ToList();
                if (items.Count > 0)
                {
                    text.AppendLine("menu  " + string.Join("  ", items.Select(m => thread.Table.IdName(m.ItemId) + " \"" + m.Title + "\"")));
                }
            });
            thread.TakeShown().ForEach(line => text.AppendLine(line));
            return text.AppendLine().ToString();
        }

        void Print(StringBuilder text, View view, string indent)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var name = thread.Table.IdName(view.Id);
            // Inside list items, texts show even without an id.
            if (name != null || indent.Length > 0 && view is TextView)
            {
                text.AppendLine(indent + (name == null ? "" : name + "  ") + view.GetType().Name + Describe(view) + (view.Enabled ? "" : "  disabled"));
            }
            var list = view is AdapterView && !(view is Spinner) || view is AndroidX.RecyclerView.Widget.RecyclerView || view is Google.Android.Material.Tabs.TabLayout;
            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                if (list)
                {
                    text.AppendLine(indent + "  [" + i + "]");
                }
                Print(text, group.GetChildAt(i), list ? indent + "    " : indent);
            }
        }

        string Describe(View view)
        {
            switch (view)
            {
                case CompoundButton box:
                    return Quote(box.Text) + (box.Checked ? "  on" : "  off");
                case EditText field when field.InputType.HasFlag(InputTypes.TextVariationPassword) && !field.InputType.HasFlag(InputTypes.TextVariationVisiblePassword):
                    return Quote(new string('*', field.Text.Length)) + Hint(field);
                case EditText field:
                    return Quote(field.Text) + Hint(field);
                case TextView label:
                    return Quote(label.Text);
                case Spinner spinner:
                    return Quote(spinner.SelectedItem?.ToString() ?? "") + "  (" + (spinner.SelectedItemPosition) + " of " + (spinner.Adapter?.Count ?? 0) + ")";
                case AdapterView list:
                    return "  " + list.ChildCount + " items";
                case AndroidX.RecyclerView.Widget.RecyclerView list:
                    return "  " + list.ChildCount + " items";
                case BottomNavigationItemView tab:
                    return Quote(tab.ItemData.Title) + (tab.ItemData.IsChecked ? "  selected" : "");
                case ImageView image when !string.IsNullOrEmpty(image.ImageUrl):
                    return Quote(image.ImageUrl);
                case ImageView image when image.ImageResource != 0:
                    return "  @drawable/" + thread.Table.Name("drawable", image.ImageResource);
                case SeekBar bar:
                    return "  " + bar.Progress + " of " + bar.Max;
                case Android.Webkit.WebView web:
                    var page = System.Text.RegularExpressions.Regex.Replace(web.Data ?? "", "<style.*?</style>|</(h\\d|li|div)>", m => m.Value.StartsWith("<style") ? "" : "\n");
                    return Quote(web.Url ?? System.Text.RegularExpressions.Regex.Replace(AndroidX.Core.Text.HtmlCompat.FromHtml(page, 0).ToString(), "\n+", "\n").Trim());
                case OxyPlot.Xamarin.Android.PlotView plot:
                    return Quote(plot.Shown);
                default:
                    return "";
            }
        }

        static string Hint(EditText field) => field.Text.Length == 0 && field.Hint.Length > 0 ? "  hint " + Quote(field.Hint).Trim() : "";

        static string Quote(string text) => "  \"" + (text ?? "").Replace("\n", "\\n") + "\"";
    }
}
