using System;
using System.IO;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using SolraFen.Shared;
using Xamarin.Essentials;

namespace SolraFen.Droid
{
    /// <summary>
    /// Launcher screen. It waits one second, routes to welcome or login, and then finishes itself.
    /// </summary>
    [Activity(Theme = "@style/SplashTheme", MainLauncher = true, Immersive = true, ScreenOrientation = ScreenOrientation.Portrait, Icon = "@mipmap/ic_launcher", RoundIcon = "@mipmap/ic_launcher_circle")]
    public class SplashActivity : AppCompatActivity
    {
        Task startupWork;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // base
            base.OnCreate(savedInstanceState);

            // plugins
            Platform.Init(this, savedInstanceState);
        }

        // on resume
        protected override void OnResume()
        {
            base.OnResume();

            // Start the app after splash displays; a resume while it is pending starts nothing
            // more, so the targets are launched once.
            if (startupWork != null)
            {
                return;
            }
            startupWork = new Task(() => { SimulateStartup(); });
            startupWork.Start();
        }

        // prevent back button from taking user back to register or login screen
        public override void OnBackPressed()
        {
            // prevent
        }

        // delayed start
        async void SimulateStartup()
        {
            // display splash
            await Task.Delay(1000); // 1 seconds

            // path to directory thats not cleared on uninstall/install but is on update
            string filename = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "pelvitix-app-loaded.txt");

            Intent currentIntent;
            // The marker file's absence marks a first launch. Creating it empty sends every later
            // start to login; Close releases the handle File.Create opens.
            if (!File.Exists(filename))
            {
                // maintain
                Config.FirstLaunch = true;

                // create the file.
                File.Create(filename).Close();

                // launch
                currentIntent = new Intent(this, typeof(Activities.WelcomeActivity));
            }
            else
            {
                // maintain
                Config.FirstLaunch = false;

                // launch
                currentIntent = new Intent(this, typeof(Activities.LoginActivity));

            }

            // not single instance and new task anymore because causes issue with returning
            currentIntent.AddFlags(ActivityFlags.ClearTop);
            // ClearTop with SingleTop reuses an existing target. Finish removes the splash so back
            // never returns to it.
            currentIntent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(currentIntent);
            Finish();
        }

        // request permissions
        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {

            // invoke
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
