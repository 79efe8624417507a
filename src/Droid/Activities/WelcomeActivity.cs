/*
 * Runs a welcome sequence in one activity whose screen is chosen by the shared
 * `MainApplication.Shared.WelcomeScreenStep` counter. `OnCreate` loads the layout for the current
 * step and wires its two buttons. `Continue_Click` advances the counter and restarts this
 * activity, which then shows the next screen. `Skip_Click` leaves the sequence for
 * `LoginActivity`. The step persists on the shared application object, so each new instance picks
 * up where the last one left off.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Android.Widget;
using System;

namespace SolraFen.Droid.Activities
{

    [Activity(Label = "WelcomeActivity", Theme = "@style/WelcomeScreenTheme",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class WelcomeActivity : AppCompatActivity
    {
        #region Properties

        private Button BtnContinue;
        /// <summary>
        /// A `TextView` used as a tappable skip or log-in link rather than a real button.
        /// </summary>
        private TextView BtnSkip;
        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                // Each step has its own layout with its own view ids, so the lookups must match
                // that layout. Any value other than 1 to 3 falls to the default entry screen.
                switch (MainApplication.Shared.WelcomeScreenStep)
                {
                    case 1:
                        SetContentView(Resource.Layout.welcome_screen_1);
                        BtnContinue = FindViewById<Button>(Resource.Id.BtnContinue);
                        BtnContinue.Click += Continue_Click;
                        this.BtnSkip = FindViewById<TextView>(Resource.Id.BtnSkip);
                        break;
                    case 2:
                        SetContentView(Resource.Layout.welcome_screen_2);
                        BtnContinue = FindViewById<Button>(Resource.Id.BtnContinue2);
                        BtnContinue.Click += Continue_Click;
                        this.BtnSkip = FindViewById<TextView>(Resource.Id.BtnSkip2);
                        break;
                    case 3:
                        SetContentView(Resource.Layout.welcome_screen_3);
                        BtnContinue = FindViewById<Button>(Resource.Id.BtnGetStarted);
                        // On the third screen the main button goes to login instead of advancing,
                        // so this code never moves the step past 3.
                        BtnContinue.Click += Skip_Click;
                        this.BtnSkip = FindViewById<TextView>(Resource.Id.BtnSkip3);
                        break;
                    default:
                        SetContentView(Resource.Layout.welcome_screen);
                        BtnContinue = FindViewById<Button>(Resource.Id.btnGetStarted);
                        this.BtnSkip = FindViewById<TextView>(Resource.Id.btnLogIn);
                        BtnContinue.Click += Continue_Click;
                        break;
                }
            // Wired after the switch because every branch assigns `BtnSkip`.
            BtnSkip.Click += Skip_Click;
            
    }

    protected void Continue_Click(object sender, EventArgs args)
    {
            // For example, step 1 becomes 2, and the new instance reads 2 and shows
            // `welcome_screen_2`.
            MainApplication.Shared.WelcomeScreenStep++;
            Intent intent = new Intent(this, typeof(WelcomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            this.OverridePendingTransition(SolraFen.Droid.Resource.Animation.slide_in, SolraFen.Droid.Resource.Animation.slide_out);
            // Closing this instance keeps the earlier step off the back stack.
            this.Finish();
    }

            protected void Skip_Click(object sender, EventArgs args) {

                    Intent intent = new Intent(this, typeof(LoginActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    // Combined with `ClearTop`, an existing `LoginActivity` is brought forward
                    // with the activities above it removed.
                    intent.AddFlags(ActivityFlags.SingleTop);

                    StartActivity(intent);
            this.OverridePendingTransition(SolraFen.Droid.Resource.Animation.slide_in, SolraFen.Droid.Resource.Animation.slide_out);
            this.Finish();
             }

            public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
            {
                // Forwarding the results lets Xamarin.Essentials complete its pending permission
                // requests.
                Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        #endregion

    }
}
