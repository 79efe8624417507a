using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Full-screen busy indicator that MainApplication.ShowLoader opens and ForceHideLoader closes.
    /// Back does nothing while it shows, and it never becomes MainApplication.CurrentActivity.
    /// </summary>
    [Activity(Label = "LoadingActivity", Theme = "@style/DialogTheme", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoadingActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.loading);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The work may have finished before this screen came up.
            if (!MainApplication.LoadingActive)
            {
                Finish();
                OverridePendingTransition(0, 0);
            }
        }

        public override void OnBackPressed()
        {
        }
    }
}
