// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS and Android.Net: the
// application, activities, intents, bundles and the UI thread. Instrumentation.Current is the one
// hook the device replaces to own activity starts, inflation and the UI thread.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// The device's side of the platform. The default runs posted work inline (delayed work on
    /// the thread pool), records started intents, inflates layouts as empty frames and menus as
    /// empty menus.
    /// </summary>
    public class Instrumentation
    {
        public static Instrumentation Current { get; set; } = new Instrumentation();

        public List<Intent> StartedIntents { get; } = new List<Intent>();

        public virtual bool IsMainThread => true;

        public virtual void Post(Action action, long delayMillis)
        {
            // Android's post queues work for the looper's thread. This default instead runs
            // undelayed work at once on the calling thread and delayed work on a thread-pool
            // thread.
            if (delayMillis <= 0)
            {
                action();
                return;
            }
            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => action());
        }

        public virtual void ExecStartActivity(Context who, Intent intent, int requestCode)
        {
            StartedIntents.Add(intent);
        }

        public virtual void Finish(Activity activity)
        {
        }

        public virtual View Inflate(Context context, int layoutResId, ViewGroup root, bool attachToRoot)
        {
            var view = new Android.Widget.FrameLayout(context);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        public virtual void InflateMenu(Context context, int menuResId, IMenu menu)
        {
        }

        /// <summary>A toast (or other transient item) to put on the screen.</summary>
        public virtual void Show(Java.Lang.Object shown)
        {
        }

        // Android's entry points into an activity's lifecycle, for the device to drive.
        public void CallActivityOnCreate(Activity activity, Bundle state) => activity.OnCreate(state);
        public void CallActivityOnStart(Activity activity) => activity.OnStart();
        public void CallActivityOnRestart(Activity activity) => activity.OnRestart();
        public void CallActivityOnResume(Activity activity)
        {
            activity.OnResume();
            activity.OnPostResume();
        }
        public void CallActivityOnPause(Activity activity) => activity.OnPause();
        public void CallActivityOnStop(Activity activity) => activity.OnStop();
        public void CallActivityOnDestroy(Activity activity) => activity.OnDestroy();
        public void CallActivityOnResult(Activity activity, int requestCode, Result resultCode, Intent data) => activity.OnActivityResult(requestCode, resultCode, data);
    }

    public class Application : ContextWrapper
    {
        public static Context Context { get; private set; }

        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application()
        {
            Context = this;
        }

        /// <summary>
        /// The handle and ownership arguments are ignored, since no Java peer exists here.
        /// </summary>
        public Application(IntPtr handle, JniHandleOwnership transfer) : this()
        {
        }

        internal IReadOnlyList<IActivityLifecycleCallbacks> ActivityLifecycleCallbacks => callbacks;

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            callbacks.Add(callback);
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            callbacks.Remove(callback);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    /// <summary>
    /// A screen. The device drives the protected lifecycle methods; the content view tree is what
    /// FindViewById searches.
    /// </summary>
    public class Activity : ContextWrapper
    {
        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }

        public Window Window { get; }

        public int ContentLayoutId { get; private set; }

        public View ContentView { get; private set; }

        public bool IsFinishing { get; private set; }

        public Result ResultCode { get; private set; } = Result.Canceled;

        public Intent ResultData { get; private set; }

        public MenuInflater MenuInflater => new MenuInflater(this);

        public void SetContentView(int layoutResId)
        {
            ContentLayoutId = layoutResId;
            ContentView = LayoutInflater.From(this).Inflate(layoutResId, null);
        }

        public void SetContentView(View view)
        {
            ContentView = view;
        }

        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (Instrumentation.Current.IsMainThread)
            {
                action();
            }
            else
            {
                Instrumentation.Current.Post(action, 0);
            }
        }

        public override void StartActivity(Intent intent)
        {
            Instrumentation.Current.ExecStartActivity(this, intent, -1);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Instrumentation.Current.ExecStartActivity(this, intent, requestCode);
        }

        public void SetResult(Result resultCode, Intent data = null)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            IsFinishing = true;
            Instrumentation.Current.Finish(this);
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        /// <summary>
        /// Does nothing, so OnCreateOptionsMenu and OnPrepareOptionsMenu are not run again as they
        /// would be on Android.
        /// </summary>
        public void InvalidateOptionsMenu()
        {
        }

        // The base lifecycle methods tell the application's lifecycle callbacks, as Android's do.
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
            Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        }

        protected internal virtual void OnStart()
        {
            Dispatch(c => c.OnActivityStarted(this));
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
            Dispatch(c => c.OnActivityResumed(this));
        }

        protected internal virtual void OnPostResume()
        {
        }

        protected internal virtual void OnPause()
        {
            Dispatch(c => c.OnActivityPaused(this));
        }

        protected internal virtual void OnStop()
        {
            Dispatch(c => c.OnActivityStopped(this));
        }

        protected internal virtual void OnDestroy()
        {
            Dispatch(c => c.OnActivityDestroyed(this));
        }

        protected internal virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        void Dispatch(Action<Application.IActivityLifecycleCallbacks> call)
        {
            if (Application.Context is Application application)
            {
                foreach (var callback in new List<Application.IActivityLifecycleCallbacks>(application.ActivityLifecycleCallbacks))
                {
                    call(callback);
                }
            }
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Immersive { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
    }

    public class Dialog : Java.Lang.Object
    {
    }

    /// <summary>A date picker in a dialog; the device sets the date and calls OnDateSet.</summary>
    public class DatePickerDialog : Dialog
    {
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
        {
            Listener = listener;
            DatePicker = new Android.Widget.DatePicker(context, year, month, dayOfMonth);
        }

        public IOnDateSetListener Listener { get; }

        public Android.Widget.DatePicker DatePicker { get; }

        public interface IOnDateSetListener
        {
            void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class KeyguardManager : Java.Lang.Object
    {
        /// <summary>
        /// A settable value that defaults to true. On Android it is read-only and reflects whether
        /// the device's lock screen is secured.
        /// </summary>
        public bool IsKeyguardSecure { get; set; } = true;
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string KeyguardService = "keyguard";
        public const string InputMethodService = "input_method";

        /// <summary>
        /// Every context returns the one shared Resources.System table, which the device fills with
        /// the app's values. On Android, Resources.getSystem() holds only the platform's resources,
        /// and a context's own Resources holds the app's.
        /// </summary>
        public virtual Resources Resources => Resources.System;

        /// <summary>The app's package as its manifest names it; the device sets it.</summary>
        public static string ManifestPackage { get; set; } = "";

        public string PackageName => ManifestPackage;

        /// <summary>The device's data folder (SOLRAFEN_DATA_DIR, as Xamarin.Essentials reads it).</summary>
        public static string DataDirectory { get; set; } = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR"))
            ? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
            : Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR");

        public virtual Java.IO.File CacheDir => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(DataDirectory, "cache")).FullName);

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void StartActivity(Intent intent)
        {
            Android.App.Instrumentation.Current.ExecStartActivity(this, intent, -1);
        }

        public virtual Java.Lang.Object GetSystemService(string name) => SystemServices.TryGetValue(name, out var service) ? service : null;

        /// <summary>The device's system services by name (keyguard, input_method).</summary>
        public static Dictionary<string, Java.Lang.Object> SystemServices { get; } = new Dictionary<string, Java.Lang.Object>
        {
            [KeyguardService] = new Android.App.KeyguardManager(),
            [InputMethodService] = new Android.Views.InputMethods.InputMethodManager(),
        };
    }

    public class ContextWrapper : Context
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        NoAnimation = 0x00010000,
        GrantReadUriPermission = 0x00000001,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The context is ignored and no action is set; the class alone names the component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        /// <summary>The activity class an explicit intent starts.</summary>
        public Type Component { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public List<string> Categories { get; } = new List<string>();

        public Bundle Extras { get; } = new Bundle();

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.Object value) => Put(name, value);

        Intent Put(string name, object value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public bool HasExtra(string name) => Extras.Values.ContainsKey(name);

        public string GetStringExtra(string name) => Extras.GetString(name);

        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);

        public Java.Lang.Object GetParcelableExtra(string name) => Extras.Values.TryGetValue(name, out var v) ? v as Java.Lang.Object : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }
    }

    /// <summary>No activity on the device handles the intent.</summary>
    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.Content.Res
{
    /// <summary>Resource values by id; the device fills them from Resources/values.</summary>
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; set; } = new Resources();

        public Dictionary<int, string> Strings { get; } = new Dictionary<int, string>();

        public Dictionary<int, string[]> StringArrays { get; } = new Dictionary<int, string[]>();

        public Dictionary<int, int> Colors { get; } = new Dictionary<int, int>();

        public Dictionary<int, float> Dimensions { get; } = new Dictionary<int, float>();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>
        /// A missing id gives an empty string here, and in the methods below an empty array, 0 or
        /// 0f. Android throws Resources.NotFoundException for an unknown id.
        /// </summary>
        public string GetString(int id) => Strings.TryGetValue(id, out var value) ? value : "";

        public string[] GetStringArray(int id) => StringArrays.TryGetValue(id, out var value) ? value : new string[0];

        public string[] GetTextArray(int id) => GetStringArray(id);

        public int GetColor(int id) => Colors.TryGetValue(id, out var value) ? value : 0;

        public float GetDimension(int id) => Dimensions.TryGetValue(id, out var value) ? value : 0f;
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public ICollection<string> KeySet() => Values.Keys;

        public object Get(string key) => Values.TryGetValue(key, out var value) ? value : null;

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }

        public string GetString(string key) => Values.TryGetValue(key, out var value) ? value as string : null;

        public int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
    }

    /// <summary>The main looper: work posted to it runs through Instrumentation.Current.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        /// <summary>
        /// The looper is ignored, and every post goes through Instrumentation.Current. On Android,
        /// a handler runs its work on its own looper's thread.
        /// </summary>
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Android.App.Instrumentation.Current.Post(action, 0);
            return true;
        }

        /// <summary>The message waits outside the queue until due, so a periodic tick (a player's progress) doesn't keep the device busy.</summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            var thread = Android.App.Instrumentation.Current;
            using (System.Threading.ExecutionContext.SuppressFlow())
            {
                System.Threading.Tasks.Task.Delay((int)Math.Max(0, delayMillis)).ContinueWith(_ => thread.Post(action, 0));
            }
            return true;
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always reports API 28 (P), whatever the device, so every version check in the app
            /// takes that branch.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>
        /// Joins the parts as given, without the encoding that Android's Uri.fromParts applies to
        /// the scheme-specific part and the fragment.
        /// </summary>
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    /// <summary>The platform's settings provider (the app only imports the namespace).</summary>
    public static class Settings
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// A fixed width of 1080 pixels, whatever the screen; only the width is modelled.
        /// </summary>
        public int WidthPixels { get; set; } = 1080;
    }
}

namespace Android
{
    /// <summary>The platform's own resource ids.</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }

        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
        }
    }
}
