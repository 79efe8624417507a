/*
 * Holds the Android app's global static state: the signed-in user, the current activity, loader
 * and dialog flags, and the inactivity and token-refresh timers. Screens call its static helpers.
 * OnCreate registers plugins, empties the cache, sets up Firebase Analytics and changes how
 * negative currency is formatted. The loader and dialogs are separate activities: ShowLoader and
 * HideLoader count nested requests, and DisplayOKDialog and DisplayInputDialog fill SharedObjects
 * fields before launching DialogActivity. AuthenticationExpiration serves both as the refresh
 * deadline and as an in-flight marker. A failed refresh or an inactivity timeout ends in
 * ForceLogout.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Content;
using Plugin.CurrentActivity;
using Android.OS;
using SolraFen.Utilities;
using System.Threading.Tasks;
using AndroidX.Core.Hardware.Fingerprint;
using SolraFen.Shared;
using Firebase.Analytics;
using System.Threading;
using Android.Content.PM;
using SolraFen.Services;

namespace SolraFen.Droid
{
    /// <summary>
    /// The class also listens to its own activity lifecycle (registered in OnCreate), but every
    /// callback is empty.
    /// </summary>
    [Application]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        // flag
        public static bool LoadingActive { get; set; } = false;
        /// <summary>
        /// Set when a dialog activity is launched and cleared only by HideDialog, so it blocks a
        /// second launch until then.
        /// </summary>
        public static bool DialogActive { get; set; } = false;
        /// <summary>
        /// Counts outstanding ShowLoader calls. Two calls give 1 and then 2. The first HideLoader
        /// drops it to 1, so the loader stays until the second HideLoader.
        /// </summary>
        public static int LoadingThreadCount { get; set; } = 0;

        // references
        public static FirebaseAnalytics mFirebaseAnaltics;
        /// <summary>
        /// Replaced by each ScheduleAuthenticationRefresh call. Its callback runs on a thread-pool
        /// thread.
        /// </summary>
        public static System.Threading.Timer AuthTimer;
        /// <summary>
        /// Rebuilt each time a BaseActivity is created, so the 20 minutes count from the most
        /// recently created screen.
        /// </summary>
        public static System.Threading.Timer SessionTimer;
        /// <summary>
        /// UTC time when the next refresh is due. MinValue makes a refresh due at once, and
        /// MaxValue marks a refresh in flight.
        /// </summary>
        public static DateTime AuthenticationExpiration { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Set by BaseActivity. Dialogs, intents, timers and UI-thread calls all go through it.
        /// </summary>
        public static Activity CurrentActivity { get; set; }

        // shared and user
        public static Models.AuthenticationPayload CurrentUser { get; set; } = null;
        public static Models.OAuthUserInfo CurrentUserInfo { get; set; } = null;

        public static string ActiveOrderId { get; set; } = "";

        // constructor
        public MainApplication(System.IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }

        // on create
        public override void OnCreate()
        {
            base.OnCreate();

            // register callback
            RegisterActivityLifecycleCallbacks(this);

            // register plugins (required for CrossCurrentActivity - Xam.Plugin.CurrentActivity)
            CrossCurrentActivity.Current.Init(this);

            // set default parameters
            SolraFen.Shared.App.Initialize();

            // keep off for release
            SolraFen.Shared.Config.EnableDiagnostics = false;

            // use barrel (Xam.Plugin.Cache)
            MonkeyCache.SQLite.Barrel.ApplicationId = "SolraFen.Droid";
            // Nothing cached survives a process restart.
            SolraFen.Utilities.Cache.Instance.RemoveAll();

            // fire base
            mFirebaseAnaltics = FirebaseAnalytics.GetInstance(this);

            // Set the culture to preserve currency negative value
            var culture = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            // OurNumberFormat is culture's NumberFormat but changing only CurrencyNegativePattern
            culture.NumberFormat.CurrencyNegativePattern = 1;
            // Pattern 1 puts a leading minus on negative amounts, e.g. -$1.00 rather than ($1.00)
            // under en-US. This is set only for the thread that runs OnCreate.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }

        // on terminate
        public override void OnTerminate()
        {
            base.OnTerminate();

            // unregister
            UnregisterActivityLifecycleCallbacks(this);
        }

        // when activity is created
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {

        }

        // when activity is destroyed
        public void OnActivityDestroyed(Activity activity)
        {

        }

        // when activity is paused
        public void OnActivityPaused(Activity activity)
        {

        }

        // when activity resumed
        public void OnActivityResumed(Activity activity)
        {

        }

        // when activity save instance state
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {

        }

        // when activity state has started
        public void OnActivityStarted(Activity activity)
        {

        }

        // when activity state has been stopped
        public void OnActivityStopped(Activity activity)
        {

        }

        // Shared helper object
        public static SharedObjects Shared => SharedObjects.Instance;

        // handle log out
        public static void HandleLogOut(object sender, EventArgs args)
        {
            // Both the Config copy and this class's copy of the user are cleared, then the cache.
            // The sender and args are not used, so null is accepted.
            Config.CurrentUser = null;
            Config.CurrentUserInfo = null;

            CurrentUser = null;
            CurrentUserInfo = null;
            ActiveOrderId = "";
            SolraFen.Utilities.Cache.Instance.RemoveAll();
        }

        // session inactivity
        public static void SessionInactivityTimer()
        {
            Console.WriteLine("SessionInactivityTimer");

            // stop current
            SessionTimer?.Dispose();
            // At most one countdown runs. The login and main screens start none. Otherwise it
            // fires after 1200 seconds and shows the logout dialog on the UI thread.
            SessionTimer = null;

            // compare type
            if (CurrentActivity.GetType() != typeof(Activities.LoginActivity) && (CurrentActivity.GetType() != typeof(MainActivity)) )
            {
                // start
                SessionTimer = new System.Threading.Timer((x) =>
                {
                    // on UI thread
                    CurrentActivity.RunOnUiThread(() =>
                    {
                        // log
                        LogoutWithMessage();

                        // stop
                        SessionTimer.Dispose();
                    });

                }, null, TimeSpan.FromSeconds(1200), TimeSpan.FromSeconds(1200)); // 20minutes

            }
        }

        // show loader
        public static void ShowLoader()
        {
            // set flag
            LoadingActive = true;

            // compare type and thread count
            if (CrossCurrentActivity.Current.Activity != null && CrossCurrentActivity.Current.Activity.GetType() != typeof(Activities.LoadingActivity) && LoadingThreadCount == 0)
            {
                // set
                LoadingThreadCount = 1;

                // show
                Intent dialogIntent = new Intent(Android.App.Application.Context, typeof(Activities.LoadingActivity));
                // NoHistory keeps the loader off the back stack, and SingleTop stops it from
                // stacking on itself.
                dialogIntent.AddFlags(ActivityFlags.SingleTop);
                dialogIntent.AddFlags(ActivityFlags.NoHistory);
                dialogIntent.AddFlags(ActivityFlags.NoAnimation);
                CurrentActivity.StartActivity(dialogIntent);
                return;
            }

            // Reached when a loader is already counted, when the loader is on top, or when there
            // is no current activity. The count still rises, so each of these calls needs a
            // matching HideLoader.
            LoadingThreadCount++;
        }

        // hide loader
        public static void HideLoader()
        {
            // check and negate
            if (LoadingThreadCount > 0)
            {
                // The count never goes below 0. An extra HideLoader still calls ForceHideLoader.
                LoadingThreadCount--;
            }
          
            // compare
            if (LoadingThreadCount <= 0)
            {
                // close 
                ForceHideLoader();
            }
        }

        // force hide loader
        public static void ForceHideLoader()
        {
            // set flag
            LoadingActive = false;
            // Resets the count regardless of how many requests are still nested.
            LoadingThreadCount = 0;

            // compare
            if (CrossCurrentActivity.Current.Activity != null)
            {
                // The flags are reset in every case, but the loader closes only if it is the top
                // activity.
                if (CrossCurrentActivity.Current.Activity.GetType() == typeof(Activities.LoadingActivity))
                {
                    CrossCurrentActivity.Current.Activity.Finish();
                    // Passing 0, 0 suppresses the closing animation, matching the NoAnimation flag
                    // used at launch.
                    CrossCurrentActivity.Current.Activity.OverridePendingTransition(0, 0);
                }

            }
        }

        // hide dialog
        public static void HideDialog()
        {
            if (CrossCurrentActivity.Current.Activity != null)
            {

                // Fields return to their defaults only when DialogActivity is on top. DialogActive
                // is cleared in every case.
                if (CrossCurrentActivity.Current.Activity.GetType() == typeof(Activities.DialogActivity))
                {

                    // set to null
                    Shared.DialogTitle = "";
                    Shared.DialogMessage = "";
                    Shared.DialogInputPlaceholderText = "";
                    Shared.DialogInputDefaultText = "";
                    Shared.DialogOKButtonText = "OK";
                    Shared.DialogCancelButtonText = "Cancel";
                    Shared.DialogInputIsProtected = false;
                    Shared.DialogShowCancel = false;
                    Shared.DialogCancelOnOutside = false;

                    // Dropping the callbacks keeps a later dialog from running stale actions.
                    Shared.DialogInputOKAction = null;
                    Shared.DialogOKAction = null;
                    Shared.DialogCancelAction = null;

                    CrossCurrentActivity.Current.Activity.Finish();
                    CrossCurrentActivity.Current.Activity.OverridePendingTransition(0, 0);
                }
                
            }

            DialogActive = false;
        }

        // this is an alert dialog with OK and Cancel (cancel text is hidden by default)...replacing it's content dismissed and be useful to display server errors
        public static void DisplayOKDialog(string title, string description, Activity context, Action okAction = null, Action cancelAction = null, bool showCancel = false, bool cancelOnOutside = true, string okText = "OK", string cancelText = "Cancel")
        {
            // A missing or finishing context shows nothing and runs neither action.
            if (context == null || (context != null && context.IsFinishing))
            {
                return;
            }

            // UI
            context.RunOnUiThread(() => {

                // Any exception while filling fields or launching is swallowed, and the dialog
                // simply does not appear.
                try
                {
                    // set static
                    Shared.DialogTitle = title;
                    Shared.DialogMessage = description;
                    Shared.DialogOKButtonText = okText;
                    Shared.DialogCancelButtonText = cancelText;
                    Shared.DialogShowCancel = showCancel;
                    Shared.DialogCancelOnOutside = cancelOnOutside;

                    // actions
                    Shared.DialogOKAction = okAction;
                    Shared.DialogCancelAction = cancelAction;

                    // compare
                    if (CrossCurrentActivity.Current.Activity != null)
                    {
                        // check
                        if (CrossCurrentActivity.Current.Activity.GetType() != typeof(Activities.DialogActivity) && !DialogActive)
                        {
                            // update
                            DialogActive = true;

                            // new intent
                            Intent dialogIntent = new Intent(CurrentActivity, typeof(Activities.DialogActivity));
                            // The dialog launches from CurrentActivity, not from the context
                            // argument. If a dialog is already current or DialogActive is set, the
                            // fields above are still overwritten but no new activity starts.
                            dialogIntent.AddFlags(ActivityFlags.SingleTop);
                            dialogIntent.AddFlags(ActivityFlags.NoHistory);
                            dialogIntent.AddFlags(ActivityFlags.NoAnimation);
                            CurrentActivity.StartActivity(dialogIntent);

                        }

                    }

                }
                catch (Exception)
                {
                    // nothing
                }

            });
        }

        // display input dialog
        public static void DisplayInputDialog(string title, string description, string placeholderText, string defaultText, bool isProtected, Activity context, Action<string> okAction = null, Action cancelAction = null, bool showCancel = false, bool cancelOnOutside = true, string okText = "OK", string cancelText = "Cancel")
        {
            if (context == null || (context != null && context.IsFinishing))
            {
                return;
            }

            // UI
            context.RunOnUiThread(() => {

                try
                {
                    // set static
                    Shared.DialogTitle = title;
                    Shared.DialogMessage = description;
                    // Unlike DisplayOKDialog, this fills the input fields and stores the callback
                    // that receives the entered text in DialogInputOKAction. DialogOKAction is
                    // left as it was.
                    Shared.DialogInputPlaceholderText = placeholderText;
                    Shared.DialogInputDefaultText = defaultText;
                    Shared.DialogOKButtonText = okText;
                    Shared.DialogCancelButtonText = cancelText;
                    Shared.DialogInputIsProtected = isProtected;
                    Shared.DialogShowCancel = showCancel;
                    Shared.DialogCancelOnOutside = cancelOnOutside;

                    // actions
                    Shared.DialogInputOKAction = okAction;
                    Shared.DialogCancelAction = cancelAction;

                    // compare
                    if (CrossCurrentActivity.Current.Activity != null)
                    {
                        // check
                        if (CrossCurrentActivity.Current.Activity.GetType() != typeof(Activities.DialogActivity) && !DialogActive)
                        {
                            // update
                            DialogActive = true;

                            // new intent
                            Intent dialogIntent = new Intent(CurrentActivity, typeof(Activities.DialogActivity));
                            // Same launch rule as DisplayOKDialog.
                            dialogIntent.AddFlags(ActivityFlags.SingleTop);
                            dialogIntent.AddFlags(ActivityFlags.NoHistory);
                            dialogIntent.AddFlags(ActivityFlags.NoAnimation);
                            CurrentActivity.StartActivity(dialogIntent);

                        }

                    }

                }
                catch (Exception)
                {
                    // nothing
                }

            });
        }

        // logout and take user back to login page
        public static void LogoutWithMessage()
        {
            // Each ForceLogout call builds its own identical action, so OK, Cancel and tapping
            // outside all log the user out.
            DisplayOKDialog("Session Ended", "You have been logged out due to inactivity for security reasons.", CurrentActivity, ForceLogout(), ForceLogout(), false, true, "OK", "Cancel");
        }

        // force logout without message
        private static Action ForceLogout()
        {
            // Nothing happens until the action is invoked. It reads CurrentActivity at that
            // moment.
            return new Action(() => {

                // logout
                MainApplication.HandleLogOut(null, null);

                // redirect
                Intent loginIntent = new Intent(CurrentActivity, typeof(Activities.LoginActivity));
                // ClearTop with SingleTop removes the screens above an existing LoginActivity.
                loginIntent.AddFlags(ActivityFlags.ClearTop);
                loginIntent.AddFlags(ActivityFlags.SingleTop);
                CurrentActivity.StartActivity(loginIntent);
            });
        }

        // view change registration
        public static void SetFirebaseCurrentScreen(Activity activity, string screenName, string screenClassOverride = "")
        {
            try
            {
                // set
                Bundle param = new Bundle();
                // Sends a screen_view event, adding screen_class only for a non-blank override.
                // Any failure, such as analytics not yet created, is ignored.
                param.PutString("screen_name", screenName);

                // compare
                if (!string.IsNullOrWhiteSpace(screenClassOverride))
                {
                    param.PutString("screen_class", screenClassOverride);
                }

                // set
                mFirebaseAnaltics.LogEvent("screen_view", param);

            }
            catch (Exception) { }

        }

        // method to determine if fingerprint is eligible
        public static string FingerprintEligibility()
        {
            // An empty result means fingerprint use is possible.
            string fingerprintMessage = "";

            try
            {
                // get manager
                FingerprintManagerCompat fingerprintManager = FingerprintManagerCompat.From(CurrentActivity);

                // check hard stops
                if (!fingerprintManager.IsHardwareDetected)
                {
                    // Every check runs and each failure overwrites the message, so the last
                    // failing check wins. For example, no scanner plus no permission returns the
                    // permission message.
                    fingerprintMessage = "No fingerprint scanner detected.";
                }

                if (!((KeyguardManager)CurrentActivity.GetSystemService(Context.KeyguardService)).IsKeyguardSecure)
                {
                    fingerprintMessage = "Screen lock must be configured before using fingerprint scanner.";
                }

                if (!fingerprintManager.HasEnrolledFingerprints)
                {
                    fingerprintMessage = "No fingerprint is enrolled on this device.";
                }


                // check permissions
                if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(CurrentActivity, Android.Manifest.Permission.UseFingerprint) != Permission.Granted)
                {
                    fingerprintMessage = "Permission must be enabled to allow the use of fingerprint.";
                }
            }
            catch (Exception)
            {
                // Any exception, such as a null CurrentActivity, yields this message.
                fingerprintMessage = "There was an error in detecting the fingerprint scanner.";
            }

            return fingerprintMessage;
        }

        // do authentication refresh schedule
        public static void ScheduleAuthenticationRefresh(long expiresInSeconds)
        {
            // Deadline is absolute UTC, e.g. expiresIn 3600 gives now plus one hour. The timer
            // first fires after expiresIn seconds and then repeats at that period on a thread-pool
            // thread; it replaces the previous session's or refresh's timer.
            AuthenticationExpiration = DateTime.UtcNow.AddSeconds(expiresInSeconds);
            var deadline = AuthenticationExpiration;

            AuthTimer?.Dispose();
            AuthTimer = new Timer((x) =>
            {
                // do forced refresh for security purposes if timer expires and has no callback...typically would happen when device is in sleep mode for a while
                if (MainApplication.CurrentUser != null)
                {
                    // The tick means this deadline has come, even when the timer's coarser clock brings it a few
                    // milliseconds early; a refresh in flight (MaxValue) or a newer deadline is left alone.
                    if (AuthenticationExpiration == deadline) AuthenticationExpiration = DateTime.UtcNow;
                    // refresh
                    MainApplication.DoAuthenticationRefresh();
                }

            }, null, TimeSpan.FromSeconds(expiresInSeconds), TimeSpan.FromSeconds(expiresInSeconds));
        }

        // authenticate refresh on demand
        public static void DoAuthenticationRefresh()
        {
            // Runs only with a signed-in user once the deadline has passed. MinValue always
            // passes; MaxValue never does.
            if (MainApplication.CurrentUser != null && DateTime.UtcNow >= AuthenticationExpiration)
            {
                // Pushed out until this refresh reschedules, so no second caller sends the same
                // refresh token meanwhile.
                AuthenticationExpiration = DateTime.MaxValue;

                // The refresh runs on a background task, and Wait blocks only that task. On
                // success, both user copies are replaced and ExpiresIn sets a new deadline and
                // timer.
                Task.Factory.StartNew(() => {

                    // attempt refresh
                    LoginService.RefreshAccess(MainApplication.CurrentUser.RefreshToken, (refresh) => {
                        // set
                        MainApplication.CurrentUser = refresh;
                        SolraFen.Shared.Config.CurrentUser = refresh;

                        // reset timer
                        MainApplication.ScheduleAuthenticationRefresh(refresh.ExpiresIn);
                    }, (errors) => {
                        // On failure, logout runs on the UI thread. The deadline stays MaxValue,
                        // so no refresh runs until a new schedule sets one.
                        MainApplication.CurrentActivity.RunOnUiThread(() => {

                            // log out
                            MainApplication.ForceLogout().Invoke();

                        });
                    }).Wait();
                });
            }
        }
    }
}
