// Stand-in for the AndroidX libraries the app calls: AppCompat, Fragment, RecyclerView,
// ViewPager, ConstraintLayout, DrawerLayout and Core.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Android.App.Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.System;

        public Bundle Arguments { get; set; }

        public View View { get; set; }

        public string Tag { get; internal set; }

        /// <summary>The id of the view this fragment's view goes into; 0 for none.</summary>
        public int ContainerViewId { get; internal set; }

        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>The fragments nested in this one (pager pages); they go when it goes.</summary>
        public FragmentManager ChildFragmentManager => ChildManager ??= new FragmentManager(Activity);

        internal FragmentManager ChildManager { get; private set; }

        public bool IsAdded => FragmentManager != null;

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

    }

    public class DialogFragment : Fragment
    {
        public bool Cancelable { get; set; } = true;

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog();

        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public void Dismiss()
        {
            FragmentManager?.Detach(this);
        }
    }

    /// <summary>The fragments of one activity. Commit records them; the device runs their lifecycle.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(FragmentActivity host)
        {
            Host = host;
        }

        public FragmentActivity Host { get; }

        public List<Fragment> Fragments { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Attach(Fragment fragment, int containerViewId, string tag)
        {
            fragment.Activity = Host;
            fragment.FragmentManager = this;
            fragment.ContainerViewId = containerViewId;
            fragment.Tag = tag;
            // Nothing checks for a fragment that is already added. AndroidX throws
            // IllegalStateException when the same fragment is added twice.
            Fragments.Add(fragment);
        }

        internal void Detach(Fragment fragment)
        {
            Fragments.Remove(fragment);
            fragment.FragmentManager = null;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag = null)
        {
            operations.Add(() => manager.Attach(fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            return Add(0, fragment, tag);
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag = null)
        {
            operations.Add(() =>
            {
                manager.Fragments.FindAll(f => f.ContainerViewId == containerViewId).ForEach(manager.Detach);
                manager.Attach(fragment, containerViewId, tag);
            });
            return this;
        }

        /// <summary>
        /// Runs the operations at once, as commitNow would, and returns 0. AndroidX's commit
        /// schedules them for later and returns a negative number when nothing went to the back
        /// stack. It also throws if the transaction is committed twice, which here does nothing.
        /// </summary>
        public int Commit()
        {
            operations.ForEach(op => op());
            operations.Clear();
            return 0;
        }
    }

    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0;
        public const int BehaviorResumeOnlyCurrentFragment = 1;

        readonly FragmentManager manager;
        readonly Dictionary<int, Fragment> fragments = new Dictionary<int, Fragment>();

        /// <summary>
        /// The behavior argument is ignored. Pages are never destroyed, so each fragment stays
        /// added and cached once it is made.
        /// </summary>
        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (!fragments.TryGetValue(position, out var fragment))
            {
                fragment = GetItem(position);
                fragments[position] = fragment;
                manager.BeginTransaction().Add(container.Id, fragment).Commit();
            }
            return fragment;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            Toolbar = toolbar;
        }

        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; }

        public bool DisplayHomeAsUp { get; private set; }

        public bool HomeButtonEnabled { get; private set; }

        public bool DisplayShowTitle { get; private set; } = true;

        public Drawable BackgroundDrawable { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool value)
        {
            DisplayHomeAsUp = value;
        }

        public void SetHomeButtonEnabled(bool value)
        {
            HomeButtonEnabled = value;
        }

        public void SetDisplayShowTitleEnabled(bool value)
        {
            DisplayShowTitle = value;
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            BackgroundDrawable = drawable;
        }
    }

    /// <summary>Ties the drawer to the home button: the drawer's open and close reach the callbacks.</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        readonly AndroidX.DrawerLayout.Widget.DrawerLayout drawer;

        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        public int HomeAsUpIndicator { get; private set; }

        public void SetHomeAsUpIndicator(int resId)
        {
            HomeAsUpIndicator = resId;
        }

        /// <summary>
        /// Does nothing here. AndroidX updates the indicator to match the drawer's state.
        /// </summary>
        public void SyncState()
        {
        }

        /// <summary>
        /// Opens the drawer even when DrawerLockMode is LockModeLockedClosed. AndroidX's toggle
        /// does not open a drawer that is locked closed.
        /// </summary>
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null && item.ItemId == Android.Resource.Id.Home && DrawerIndicatorEnabled)
            {
                if (drawer.IsDrawerOpen((int)GravityFlags.Start))
                {
                    drawer.CloseDrawer((int)GravityFlags.Start, true);
                }
                else
                {
                    drawer.OpenDrawer((int)GravityFlags.Start, true);
                }
                return true;
            }
            return false;
        }

        public virtual void OnDrawerOpened(Android.Views.View drawerView)
        {
        }

        public virtual void OnDrawerClosed(Android.Views.View drawerView)
        {
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public int NavigationIcon { get; private set; }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public void SetNavigationIcon(int resId)
        {
            NavigationIcon = resId;
        }

        /// <summary>A tap on the navigation button: its click listener when the app set one.</summary>
        public bool PerformNavigationClick()
        {
            NavigationClick?.Invoke(this, new NavigationClickEventArgs());
            return NavigationClick != null;
        }

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context)
        {
        }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context)
        {
        }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    public class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        public MenuItemImpl(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }

        public string Title { get; set; }

        public bool IsChecked { get; private set; }

        public bool IsVisible { get; private set; } = true;

        public int Icon { get; private set; }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = iconRes;
            return this;
        }

        public IMenuItem SetChecked(bool isChecked)
        {
            IsChecked = isChecked;
            return this;
        }
    }

    public class MenuBuilder : Java.Lang.Object, IMenu
    {
        readonly List<MenuItemImpl> items = new List<MenuItemImpl>();

        /// <summary>
        /// groupId and order are ignored, and items stay in the order they were added. Android
        /// sorts menu items by their order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemImpl(itemId, title);
            items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id) => items.Find(i => i.ItemId == id);

        public IMenuItem GetItem(int index) => items[index];

        public int Size() => items.Count;
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context)
        {
        }

        Adapter adapter;

        LayoutManager layoutManager;

        public LayoutManager GetLayoutManager() => layoutManager;

        public bool HasFixedSize { get; set; }

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter value)
        {
            adapter = value;
        }

        public void SetLayoutManager(LayoutManager value)
        {
            layoutManager = value;
        }

        /// <summary>Produces and binds item views; the device asks it for the holders it shows.</summary>
        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            /// <summary>Raised when the data changes so the list binds its item views again.</summary>
            public event EventHandler DataSetChanged;

            public void NotifyDataSetChanged()
            {
                DataSetChanged?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>Creates a holder for position and binds it, as the list does when it lays out.</summary>
            public ViewHolder CreateAndBind(ViewGroup parent, int position)
            {
                var holder = OnCreateViewHolder(parent, GetItemViewType(position));
                holder.AdapterPosition = position;
                OnBindViewHolder(holder, position);
                return holder;
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        public abstract int Count { get; }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public event EventHandler DataSetChanged;

        public void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ViewPager : ViewGroup
    {
        int currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public PagerAdapter Adapter { get; set; }

        public int CurrentItem
        {
            get => currentItem;
            // Stores any value without clamping. AndroidX limits the item to 0 through the
            // adapter's count minus one and changes nothing when the adapter is null or empty.
            set
            {
                if (currentItem != value)
                {
                    currentItem = value;
                    PageSelected?.Invoke(this, new PageSelectedEventArgs(value));
                }
            }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context)
        {
        }
    }

    public class Guideline : View
    {
        public Guideline(Context context) : base(context)
        {
        }
    }

    /// <summary>Constraint edits; they only move views on screen, so the stand-in accepts them and does nothing.</summary>
    public class ConstraintSet : Java.Lang.Object
    {
        public const int ParentId = 0;
        public const int Start = 6;
        public const int End = 7;

        public void Clone(ConstraintLayout constraintLayout)
        {
        }

        public void Connect(int startId, int startSide, int endId, int endSide)
        {
        }

        public void SetMargin(int viewId, int anchor, int value)
        {
        }

        public void ApplyTo(ConstraintLayout constraintLayout)
        {
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeLockedClosed = 1;

        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public bool IsOpen { get; private set; }

        // The drawers (the children after the content) show only while open.
        public override void AddView(View child)
        {
            base.AddView(child);
            ShowDrawers();
        }

        void ShowDrawers()
        {
            for (var i = 1; i < ChildCount; i++)
            {
                GetChildAt(i).Visibility = IsOpen ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public int DrawerLockMode { get; private set; }

        public void AddDrawerListener(IDrawerListener listener)
        {
            listeners.Add(listener);
        }

        public void SetDrawerLockMode(int lockMode)
        {
            DrawerLockMode = lockMode;
        }

        /// <summary>
        /// One IsOpen flag serves every drawer and gravity. AndroidX tracks each drawer on its own.
        /// </summary>
        public bool IsDrawerOpen(View drawer) => IsOpen;

        public bool IsDrawerOpen(int gravity) => IsOpen;

        public void OpenDrawer(int gravity, bool animate)
        {
            if (!IsOpen)
            {
                IsOpen = true;
                ShowDrawers();
                // Listeners are called at once and get the layout itself as drawerView. AndroidX
                // calls them after the slide ends and passes the drawer's child view.
                listeners.ForEach(l => l.OnDrawerOpened(this));
            }
        }

        public void CloseDrawer(int gravity, bool animate)
        {
            if (IsOpen)
            {
                IsOpen = false;
                ShowDrawers();
                listeners.ForEach(l => l.OnDrawerClosed(this));
            }
        }

        public interface IDrawerListener
        {
            void OnDrawerOpened(View drawerView);
            void OnDrawerClosed(View drawerView);
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);

        /// <summary>
        /// Always reports Granted. Android answers Denied for a permission the app does not hold.
        /// </summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => Android.Content.PM.Permission.Granted;
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Builds the path from the authority and the file name only. AndroidX maps the file
        /// through the provider's configured path roots and keeps its folders.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id) => new Typeface(id.ToString());
    }
}

namespace AndroidX.Core.Text
{
    public static class HtmlCompat
    {
        /// <summary>Keeps the text of the markup: line breaks for br and p, tags dropped.</summary>
        public static Java.Lang.ICharSequence FromHtml(string source, int flags)
        {
            // The flags argument is ignored.
            var text = System.Text.RegularExpressions.Regex.Replace(source ?? "", "<br\\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", "");
            return new Java.Lang.String(System.Net.WebUtility.HtmlDecode(text));
        }
    }
}

namespace AndroidX.Core.OS
{
    public class CancellationSignal : Java.Lang.Object
    {
        internal Action Canceled { get; set; }

        public bool IsCanceled { get; private set; }

        public void Cancel()
        {
            if (!IsCanceled)
            {
                IsCanceled = true;
                Canceled?.Invoke();
            }
        }
    }
}

namespace AndroidX.Core.Hardware.Fingerprint
{
    /// <summary>
    /// The device's fingerprint sensor: present with one enrolled finger unless set otherwise.
    /// Authenticate leaves the callback listening until a touch or the cancel signal.
    /// </summary>
    public class FingerprintManagerCompat : Java.Lang.Object
    {
        public const int FingerprintErrorCanceled = 5;

        public static FingerprintManagerCompat Sensor { get; set; } = new FingerprintManagerCompat();

        public static FingerprintManagerCompat From(Context context) => Sensor;

        public bool IsHardwareDetected { get; set; } = true;

        public bool HasEnrolledFingerprints { get; set; } = true;

        /// <summary>The callback waiting for a finger, or null.</summary>
        public AuthenticationCallback Listening { get; private set; }

        public void Authenticate(CryptoObject crypto, int flags, AndroidX.Core.OS.CancellationSignal cancel, AuthenticationCallback callback, Android.OS.Handler handler)
        {
            Listening = callback;
            if (cancel != null)
            {
                cancel.Canceled = () =>
                {
                    if (Listening == callback)
                    {
                        Listening = null;
                        callback.OnAuthenticationError(FingerprintErrorCanceled, new Java.Lang.String("Fingerprint operation canceled."));
                    }
                };
            }
        }

        /// <summary>A finger on the sensor: an enrolled one succeeds, another fails. False when nothing listens.</summary>
        public bool Touch(bool enrolledFinger)
        {
            var callback = Listening;
            if (callback == null)
            {
                return false;
            }
            if (enrolledFinger)
            {
                // Listening stays set after a success, so a later Touch succeeds again. Android
                // ends the authentication once it succeeds.
                callback.OnAuthenticationSucceeded(new AuthenticationResult(null));
            }
            else
            {
                callback.OnAuthenticationFailed();
            }
            return true;
        }

        public class CryptoObject : Java.Lang.Object
        {
        }

        public class AuthenticationResult : Java.Lang.Object
        {
            public AuthenticationResult(CryptoObject cryptoObject)
            {
                CryptoObject = cryptoObject;
            }

            public CryptoObject CryptoObject { get; }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result)
            {
            }

            public virtual void OnAuthenticationFailed()
            {
            }

            public virtual void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
            {
            }

            public virtual void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
            {
            }
        }
    }
}
