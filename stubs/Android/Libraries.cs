// Stand-in for the third-party Android libraries the app calls: Google.Android.Material
// (bottom navigation, tabs), Plugin.CurrentActivity, Firebase.Analytics (records logged events),
// FFImageLoading, Card.IO, Android.Gms and OxyPlot.Xamarin.Android's PlotView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View.Menu;

namespace Google.Android.Material.BottomNavigation
{
    public static class LabelVisibilityMode
    {
        public const int LabelVisibilityAuto = -1;
        public const int LabelVisibilitySelected = 0;
        public const int LabelVisibilityLabeled = 1;
        public const int LabelVisibilityUnlabeled = 2;
    }

    /// <summary>Tabs from a menu; selecting one (SelectedItemId or a tap on its item view) asks the listener.</summary>
    public class BottomNavigationView : FrameLayout
    {
        IOnNavigationItemSelectedListener listener;

        public BottomNavigationView(Context context) : base(context)
        {
            MenuView = new BottomNavigationMenuView(context);
            AddView(MenuView);
        }

        public MenuBuilder Menu { get; } = new MenuBuilder();

        public BottomNavigationMenuView MenuView { get; }

        public int LabelVisibilityMode { get; set; }

        public int SelectedItemId
        {
            get
            {
                for (var i = 0; i < Menu.Size(); i++)
                {
                    if (Menu.GetItem(i).IsChecked)
                    {
                        return Menu.GetItem(i).ItemId;
                    }
                }
                return 0;
            }
            set
            {
                var item = Menu.FindItem(value);
                if (item != null && (listener == null || listener.OnNavigationItemSelected(item)))
                {
                    for (var i = 0; i < Menu.Size(); i++)
                    {
                        Menu.GetItem(i).SetChecked(Menu.GetItem(i) == item);
                    }
                }
            }
        }

        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener)
        {
            this.listener = listener;
        }

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }

    public class BottomNavigationMenuView : ViewGroup
    {
        public BottomNavigationMenuView(Context context) : base(context)
        {
        }
    }

    /// <summary>The view of one tab; it carries the menu item's id and a tap selects the item.</summary>
    public class BottomNavigationItemView : FrameLayout
    {
        public BottomNavigationItemView(Context context, MenuItemImpl itemData) : base(context)
        {
            ItemData = itemData;
            Id = itemData.ItemId;
            Click += (sender, e) =>
            {
                if ((Parent as View)?.Parent is BottomNavigationView navigation)
                {
                    navigation.SelectedItemId = Id;
                }
            };
        }

        public MenuItemImpl ItemData { get; }

        public void SetChecked(bool isChecked)
        {
            ItemData.SetChecked(isChecked);
        }
    }
}

namespace Google.Android.Material.Tabs
{
    public class TabLayout : FrameLayout
    {
        readonly List<Tab> tabs = new List<Tab>();

        public TabLayout(Context context) : base(context)
        {
        }

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        /// <summary>One tab per page of the pager's adapter, titled by it; selecting a tab turns the page.</summary>
        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            // The tabs are a one-time snapshot of the adapter. Unlike the Material TabLayout,
            // which listens for page and adapter changes, this stub does not update the tabs when
            // the adapter changes or when the pager is swiped.
            tabs.Clear();
            var adapter = viewPager?.Adapter;
            for (var i = 0; adapter != null && i < adapter.Count; i++)
            {
                tabs.Add(new Tab(viewPager, i, adapter.GetPageTitleFormatted(i)?.ToString() ?? ""));
            }
            // Each tab is a text view on screen; tapping it selects the tab.
            RemoveAllViews();
            tabs.ForEach(tab =>
            {
                var view = new global::Android.Widget.TextView(Context) { Text = tab.Text };
                view.Click += (sender, e) => tab.Select();
                AddView(view);
            });
        }

        public class Tab : Java.Lang.Object
        {
            readonly AndroidX.ViewPager.Widget.ViewPager pager;

            internal Tab(AndroidX.ViewPager.Widget.ViewPager pager, int position, string text)
            {
                this.pager = pager;
                Position = position;
                Text = text;
            }

            public int Position { get; }

            public string Text { get; }

            public void Select()
            {
                pager.CurrentItem = Position;
            }
        }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        Context AppContext { get; }
        void Init(Application application);
    }

    /// <summary>Follows the foreground activity through the application's lifecycle callbacks.</summary>
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        sealed class CurrentActivityImplementation : Java.Lang.Object, ICurrentActivity, Application.IActivityLifecycleCallbacks
        {
            public Activity Activity { get; set; }

            public Context AppContext => Application.Context;

            public void Init(Application application)
            {
                application.RegisterActivityLifecycleCallbacks(this);
            }

            public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
            {
                Activity = activity;
            }

            public void OnActivityStarted(Activity activity)
            {
                Activity = activity;
            }

            public void OnActivityResumed(Activity activity)
            {
                Activity = activity;
            }

            public void OnActivityPaused(Activity activity)
            {
            }

            public void OnActivityStopped(Activity activity)
            {
            }

            public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
            {
            }

            public void OnActivityDestroyed(Activity activity)
            {
                if (Activity == activity)
                {
                    Activity = null;
                }
            }
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>Records each logged event with its parameters instead of sending it.</summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public List<KeyValuePair<string, Bundle>> LoggedEvents { get; } = new List<KeyValuePair<string, Bundle>>();

        public void LogEvent(string name, Bundle parameters)
        {
            lock (LoggedEvents)
            {
                LoggedEvents.Add(new KeyValuePair<string, Bundle>(name, parameters));
            }
        }
    }
}

namespace FFImageLoading
{
    public sealed class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadUrl(string url) => new TaskParameter(url);
    }

    public sealed class TaskParameter
    {
        internal TaskParameter(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    public static class TaskParameterExtensions
    {
        /// <summary>Shows the image in the view: the view keeps its address.</summary>
        public static void Into(this TaskParameter parameters, ImageView imageView)
        {
            // Nothing is downloaded or decoded. The address is set at once, whereas FFImageLoading
            // loads the image asynchronously and then sets it on the view.
            if (imageView != null)
            {
                imageView.ImageUrl = parameters.Url;
            }
        }
    }
}

namespace Card.IO
{
    /// <summary>The card-scan screen; it returns a CreditCard under ExtraScanResult.</summary>
    [Activity(Label = "Scan card")]
    public class CardIOActivity : Activity
    {
        /// <summary>
        /// This stub never reads these extras. It never asks for a CVV, always requires an expiry
        /// and never returns a card image, whatever the caller asks for, while card.io honours
        /// them.
        /// </summary>
        public const string ExtraRequireExpiry = "io.card.payment.requireExpiry";
        public const string ExtraScanExpiry = "io.card.payment.scanExpiry";
        public const string ExtraRequireCvv = "io.card.payment.requireCVV";
        public const string ExtraKeepApplicationTheme = "io.card.payment.keepApplicationTheme";
        public const string ExtraUseCardioLogo = "io.card.payment.useCardIOLogo";
        public const string ExtraCapturedCardImage = "io.card.payment.capturedCardImage";
        public const string ExtraReturnCardImage = "io.card.payment.returnCardImage";
        public const string ExtraScanResult = "io.card.payment.scanResult";

        // The device's card-scan screen: the person types the number and expiry (MM/YY) that the
        // camera would read and taps scan; back cancels. Ids are the app's cardio_* ones.
        protected internal override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var table = (Instrumentation.Current as ActivityThread)?.Table;
            var screen = new LinearLayout(this);
            var number = new EditText(this) { Id = table?.Id("id", "cardio_number") ?? 0, Hint = "Card number" };
            var expiry = new EditText(this) { Id = table?.Id("id", "cardio_expiry") ?? 0, Hint = "MM/YY" };
            var scan = new Button(this) { Id = table?.Id("id", "cardio_scan") ?? 0, Text = "Scan" };
            scan.Click += (sender, e) =>
            {
                var parts = expiry.Text.Split('/');
                // The scan is accepted only with a non-empty number and MM/YY with a month from 1
                // to 12. Spaces are dropped from the number, and a two-digit year is taken as
                // 20YY, so "07/26" gives month 7 and year 2026. Otherwise the tap does nothing.
                if (parts.Length == 2 && int.TryParse(parts[0], out var month) && month >= 1 && month <= 12 && int.TryParse(parts[1], out var year) && number.Text.Trim().Length > 0)
                {
                    var card = new CreditCard { CardNumber = number.Text.Replace(" ", ""), ExpiryMonth = month, ExpiryYear = year < 100 ? 2000 + year : year };
                    SetResult(Result.Ok, new Intent((string)null).PutExtra(ExtraScanResult, card));
                    Finish();
                }
            };
            screen.AddView(number);
            screen.AddView(expiry);
            screen.AddView(scan);
            SetContentView(screen);
        }
    }

    public class CreditCard : Java.Lang.Object
    {
        public string CardNumber { get; set; } = "";

        public int ExpiryMonth { get; set; }

        public int ExpiryYear { get; set; }
    }
}

namespace Android.Gms.Common
{
    /// <summary>Google Play services' availability check (the app only imports the namespace).</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
    }
}

namespace Android.Gms.Tasks
{
    /// <summary>Google Play services' task listener (the app only imports the namespace).</summary>
    public interface IOnCompleteListener
    {
    }
}

namespace OxyPlot.Xamarin.Android
{
    /// <summary>Shows an OxyPlot model: the view keeps the model it is given and updates it as drawing would.</summary>
    public class PlotView : global::Android.Views.View
    {
        OxyPlot.PlotModel model;

        public PlotView(Context context) : base(context)
        {
        }

        public OxyPlot.PlotModel Model
        {
            get => model;
            set
            {
                // The model is updated as soon as it is assigned; no drawing takes place.
                model = value;
                ((OxyPlot.IPlotModel)value)?.Update(true);
            }
        }

        /// <summary>What the plot draws, as text: the category labels, then each column series' values in the value axis' label format.</summary>
        public string Shown
        {
            get
            {
                if (model == null)
                {
                    return "";
                }
                var labels = model.Axes.OfType<OxyPlot.Axes.CategoryAxis>().SelectMany(a => a.Labels);
                var format = model.Axes.OfType<OxyPlot.Axes.LinearAxis>().FirstOrDefault()?.LabelFormatter ?? (v => v.ToString());
                // An untitled series is named by its 1-based position and its FillColor, so the
                // second untitled series starts with "series 2 ". The category labels, joined with
                // spaces, come first, and "; " separates the parts.
                var series = model.Series.OfType<OxyPlot.Series.ColumnSeries>().Select((s, n) => (s.Title == "" ? "series " + (n + 1) + " " + s.FillColor : s.Title) + ": " + string.Join(", ", s.Items.Select(i => format(i.Value))));
                return string.Join("; ", series.Prepend(string.Join(" ", labels)));
            }
        }
    }
}
