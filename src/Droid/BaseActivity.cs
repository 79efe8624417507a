/*
 * Base screen for the app. OnCreate inflates the subclass layout, records this activity as
 * MainApplication.CurrentActivity, initialises Xamarin.Essentials and installs whichever toolbar
 * the layout holds as the support action bar. It then restarts the inactivity timer and requests a
 * token refresh. The activity must be recorded first, because the timer checks the current
 * activity's type. OnRestart records the activity and refreshes again. Finish forces any loading
 * screen closed.
 */
using Android.Util;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Android.Views;
using Android.Content;
using SolraFen.Shared;
using Android.Widget;
using Android.App;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SolraFen.Droid
{
    [Activity(Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class BaseActivity : AppCompatActivity
	{
        // toolbar
        public Toolbar Toolbar { get; set; }

		// toolbar icon
		protected int ActionBarIcon
		{
			set
			{
				// This does nothing until OnCreate has found a toolbar.
				Toolbar?.SetNavigationIcon(value);
			}
		}

        // layout resource
        protected virtual int LayoutResource { get; }

        // on create
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // invoke
            base.OnCreate(savedInstanceState);

            // compare
            if (LayoutResource != 0)
            {
                // LayoutResource is 0 unless a subclass overrides it, and in that case no content
                // view is set.
                SetContentView(LayoutResource);
            }

            // set current
            MainApplication.CurrentActivity = this;

            // plugins
            Platform.Init(this, savedInstanceState);

            // toolbar
            Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // Layouts use one of two toolbar ids. Only the fallback toolbar (the one with no icon)
            // also tints the status bar, using the three RGB components of
            // ColorLibrary.HomeFiBlue.
            if (Toolbar == null)
            {
                 Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_noicon);
                 Window.SetStatusBarColor(Android.Graphics.Color.Rgb(ColorLibrary.HomeFiBlue[0], ColorLibrary.HomeFiBlue[1], ColorLibrary.HomeFiBlue[2]));
            }
            if (Toolbar != null)
            {
                // SupportActionBar exists only after this call.
                SetSupportActionBar(Toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            // session inactivity
            SolraFen.Droid.MainApplication.SessionInactivityTimer();

            // refresh
            SolraFen.Droid.MainApplication.DoAuthenticationRefresh();

            // resize window to avoid showing shift when keyboard display
            if (Window != null)
            {
                Window.SetSoftInputMode(SoftInput.AdjustResize);
            }
        }

        // on restart
        protected override void OnRestart()
        {
            // When the user returns to a stopped screen, this makes it current again and refreshes
            // a token that may have expired meanwhile. The inactivity timer is not restarted here.
            base.OnRestart();

            // set current
            MainApplication.CurrentActivity = this;

            // refresh
            SolraFen.Droid.MainApplication.DoAuthenticationRefresh();
        }

        // on Resume
        protected override void OnResume()
        {
            base.OnResume();
        }

        // on finish
        public override void Finish()
        {
            base.Finish();

            // ensure loader is not still displaying
            SolraFen.Droid.MainApplication.ForceHideLoader();
        }

        // options selected
        public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The toolbar's up button closes this screen through Finish, which also hides the
			// loader.
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		// set title
		public void SetTitle(string title)
		{
			// The toolbar's own TextView replaces the action bar title. If either one is missing,
			// nothing changes.
			var txtTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            if (SupportActionBar != null && txtTitle != null)
            {
                SupportActionBar.SetDisplayShowTitleEnabled(false);
                txtTitle.Text = title;
            }
        }

        // go back to home activity
        public void GoBackToHome()
        {
            // ClearTop plus SingleTop reuses an existing DashboardActivity and finishes the
            // screens above it.
            Intent dashboardIntent = new Intent(this, typeof(Activities.DashboardActivity));
            dashboardIntent.AddFlags(ActivityFlags.ClearTop);
            dashboardIntent.AddFlags(ActivityFlags.SingleTop);
            dashboardIntent.AddFlags(ActivityFlags.NoAnimation);
            StartActivity(dashboardIntent);
        }

        // method for a back
        public override void OnBackPressed()
		{
			base.OnBackPressed();
		}

        // request permissions
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{

            // invoke
			Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
