/*
 * At start, fills the username from the value stored by Crypto. On every resume it clears the
 * inactivity timer and decides whether to offer fingerprint sign-in. SignIn serves both the
 * password button and the fingerprint path: it authenticates, then fetches the user's info,
 * storing each in both MainApplication and Config. Only after both succeed does CompleteSignIn
 * save or clear the remembered username, schedule the token refresh and open the dashboard. A
 * SigningIn flag blocks a second attempt while one runs, and any failure goes to ShowSignInError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolraFen.Droid.Fragments;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Sign-in screen: username and password or fingerprint, remember username, show password,
    /// forgot username or password, register. It stays below the dashboard, so signing out returns
    /// here, and coming back to it ends the session.
    /// </summary>
    [Activity(Label = "LoginActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity
    {
        /// <summary>
        /// Tag under which the fingerprint dialog fragment is shown in the support fragment
        /// manager.
        /// </summary>
        static readonly string FINGERPRINT_TAG = "fingerprint_login_fragment";

        protected override int LayoutResource => Resource.Layout.login;

        EditText Username { get; set; }
        EditText Password { get; set; }
        Switch RememberUsername { get; set; }
        TextView BtnShowPassword { get; set; }
        Button BtnLogin { get; set; }
        Button BtnRegister { get; set; }
        Button BtnFingerprint { get; set; }
        TextView BtnForgotUsername { get; set; }
        TextView BtnForgotPassword { get; set; }
        View LoadingIndicator { get; set; }

        bool PasswordVisible { get; set; }
        bool SigningIn { get; set; }
        /// <summary>
        /// Password stored behind the fingerprint, or empty when there is none; CheckFingerprint
        /// sets it and the fingerprint dialog receives it.
        /// </summary>
        string BiometryPassword { get; set; } = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            MainApplication.SetFirebaseCurrentScreen(this, "LoginActivity", "LoginActivity");

            Username = FindViewById<EditText>(Resource.Id.loginUsername);
            Password = FindViewById<EditText>(Resource.Id.loginPassword);
            RememberUsername = FindViewById<Switch>(Resource.Id.loginRememberUsername);
            BtnShowPassword = FindViewById<TextView>(Resource.Id.loginShowPasswordBtn);
            BtnLogin = FindViewById<Button>(Resource.Id.loginLoginButton);
            BtnRegister = FindViewById<Button>(Resource.Id.loginRegisterButton);
            BtnFingerprint = FindViewById<Button>(Resource.Id.loginFingerprint);
            BtnForgotUsername = FindViewById<TextView>(Resource.Id.loginTxtFgtUsername);
            BtnForgotPassword = FindViewById<TextView>(Resource.Id.loginTxtFgtPassword);
            LoadingIndicator = FindViewById<View>(Resource.Id.loginLoadingIndicator);

            BtnShowPassword.Click += BtnShowPassword_Click;
            BtnLogin.Click += BtnLogin_Click;
            BtnRegister.Click += BtnRegister_Click;
            BtnFingerprint.Click += BtnFingerprint_Click;
            BtnForgotUsername.Click += BtnForgotUsername_Click;
            BtnForgotPassword.Click += BtnForgotPassword_Click;

            SetPasswordVisible(false);
            ToggleLoading(false);

            // An empty or blank stored username leaves Remember Username switched off.
            Crypto.GetUsername(username =>
            {
                RunOnUiThread(() =>
                {
                    Username.Text = username;
                    RememberUsername.Checked = !string.IsNullOrWhiteSpace(username);
                });
            }).Wait();
        }

        protected override void OnRestart()
        {
            // Back from the dashboard, a sign-out or a session time-out: nobody is signed in here.
            // Before base, so BaseActivity starts no token refresh for the old session.
            MainApplication.HandleLogOut(null, null);
            base.OnRestart();

            // The password typed for the old session is never kept.
            Password.Text = "";
            ToggleLoading(false);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The inactivity timer is for signed-in screens only.
            MainApplication.SessionTimer?.Dispose();
            MainApplication.SessionTimer = null;

            CheckFingerprint();
        }

        // The fingerprint button shows only when a password is stored behind the fingerprint and
        // the device can still read one.
        void CheckFingerprint()
        {
            Crypto.GetBiometry(password =>
            {
                RunOnUiThread(() =>
                {
                    BiometryPassword = password ?? "";
                    // FingerprintEligibility returns a blank string when the device can use a
                    // fingerprint; otherwise it returns a message, which BtnFingerprint_Click
                    // shows.
                    var available = !string.IsNullOrWhiteSpace(BiometryPassword) && string.IsNullOrWhiteSpace(MainApplication.FingerprintEligibility());
                    BtnFingerprint.Visibility = available ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Wait();
        }

        void SetPasswordVisible(bool visible)
        {
            PasswordVisible = visible;
            // Both variants keep ClassText, so only the masking changes.
            Password.InputType = visible ? (InputTypes.ClassText | InputTypes.TextVariationVisiblePassword) : (InputTypes.ClassText | InputTypes.TextVariationPassword);
            BtnShowPassword.Text = visible ? "HIDE" : "SHOW";
        }

        void ToggleLoading(bool loading)
        {
            SigningIn = loading;
            LoadingIndicator.Visibility = loading ? ViewStates.Visible : ViewStates.Gone;
            // Only the login button is disabled; the SigningIn check in SignIn also stops the
            // fingerprint path.
            BtnLogin.Enabled = !loading;
        }

        public void SignInWithFingerprint(string password)
        {
            // Uses the username typed now, with the password passed in by the caller.
            SignIn(Username.Text.Trim(), password, "fingerprint");
        }

        // Gets the tokens, then the user's info with them; only with both is the user signed in.
        void SignIn(string username, string password, string method)
        {
            if (SigningIn)
            {
                return;
            }

            // The password is checked only for emptiness, so spaces make a valid password, while
            // the username needs a non-space character.
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrEmpty(password))
            {
                MainApplication.DisplayOKDialog("Login Error", "Please enter your username and password.", this);
                return;
            }

            ToggleLoading(true);

            Task.Factory.StartNew(() =>
            {
                LoginService.Authenticate(username, password, payload =>
                {
                    // The tokens are stored before the info request; if that request fails,
                    // HandleLogOut below ends this half-finished session.
                    MainApplication.CurrentUser = payload;
                    Config.CurrentUser = payload;

                    LoginService.GetUserInfo(info =>
                    {
                        MainApplication.CurrentUserInfo = info;
                        Config.CurrentUserInfo = info;

                        RunOnUiThread(() => CompleteSignIn(username, payload, method));
                    },
                    errors =>
                    {
                        MainApplication.HandleLogOut(null, null);
                        RunOnUiThread(() => ShowSignInError(errors));
                    }).Wait();
                },
                errors =>
                {
                    RunOnUiThread(() => ShowSignInError(errors));
                }).Wait();
            });
        }

        void CompleteSignIn(string username, AuthenticationPayload payload, string method)
        {
            ToggleLoading(false);

            // An unchecked switch saves an empty username, which clears any remembered one.
            var remembered = RememberUsername.Checked ? username : "";
            // Saved in the background, and the result is ignored.
            Task.Factory.StartNew(() => Crypto.SetUsername(remembered, saved => { }).Wait());

            // Any refresh timer left from an earlier session is dropped before a new one is
            // scheduled from the token lifetime.
            MainApplication.AuthTimer?.Dispose();
            MainApplication.ScheduleAuthenticationRefresh(payload.ExpiresIn);

            var bundle = new Bundle();
            bundle.PutString("method", method);
            MainApplication.mFirebaseAnaltics.LogEvent("login", bundle);

            // Cleared before leaving, so the password is not on screen when a sign-out returns
            // here.
            Password.Text = "";
            SetPasswordVisible(false);

            var intent = new Intent(this, typeof(DashboardActivity));
            // SingleTop reuses a dashboard already on top instead of stacking a second one.
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        void ShowSignInError(ApiError errors)
        {
            ToggleLoading(false);

            // Shows the service's first error detail when present, or a generic sign-in message
            // otherwise.
            var detail = errors?.Errors?.FirstOrDefault()?.Detail;
            if (string.IsNullOrWhiteSpace(detail))
            {
                detail = "Unable to sign in. Please check your username and password and try again.";
            }

            MainApplication.DisplayOKDialog("Login Error", detail, this);
        }

        void BtnLogin_Click(object sender, EventArgs e)
        {
            SignIn(Username.Text.Trim(), Password.Text, "password");
        }

        void BtnShowPassword_Click(object sender, EventArgs e)
        {
            SetPasswordVisible(!PasswordVisible);
            // Puts the cursor after the last character once the input type has changed.
            Password.SetSelection(Password.Text.Length);
        }

        void BtnFingerprint_Click(object sender, EventArgs e)
        {
            // Eligibility is checked again at tap time, because it can change after
            // CheckFingerprint ran; a non-blank result is the reason shown to the user.
            var eligibility = MainApplication.FingerprintEligibility();

            if (!string.IsNullOrWhiteSpace(eligibility))
            {
                MainApplication.DisplayOKDialog("Error", eligibility, this);
            }
            else if (string.IsNullOrWhiteSpace(Username.Text))
            {
                MainApplication.DisplayOKDialog("Login Error", "Please enter your username.", this);
            }
            else
            {
                // The dialog is given the password stored behind the fingerprint.
                var fragment = FingerprintManagerApiDialogFragment.NewInstance();
                fragment.Init(BiometryPassword, false);
                fragment.Show(SupportFragmentManager, FINGERPRINT_TAG);
            }
        }

        void BtnRegister_Click(object sender, EventArgs e)
        {
            var intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse("https://www.cableportal.example/register"));
            StartActivity(intent);
        }

        void BtnForgotUsername_Click(object sender, EventArgs e)
        {
            // Confirming opens the phone dialer with the support number filled in; cancelling does
            // nothing.
            MainApplication.DisplayOKDialog("Forgot Username", "Please call Northwind Cable at 1-800-555-0100 and we will help you recover your username.", this, () =>
            {
                var intent = new Intent(Intent.ActionDial, Android.Net.Uri.FromParts("tel", "+18005550100", null));
                StartActivity(intent);
            }, null, true, true, "Call", "Cancel");
        }

        void BtnForgotPassword_Click(object sender, EventArgs e)
        {
            // The input dialog starts with the typed username, and its callback gets the entered
            // text after the dialog has closed.
            MainApplication.DisplayInputDialog("Forgot Password", "Enter your username and we will e-mail you a link to reset your password.", "Username", Username.Text.Trim(), false, this, username =>
            {
                // A blank entry sends no request and shows a message instead.
                if (string.IsNullOrWhiteSpace(username))
                {
                    MainApplication.DisplayOKDialog("Forgot Password", "Please enter your username.", this);
                    return;
                }

                var request = new Identity_RecoverPassword_1 { Username = username.Trim() };

                Task.Factory.StartNew(() =>
                {
                    IdentityService.Identity_RecoverPassword_1(request, response =>
                    {
                        RunOnUiThread(() =>
                        {
                            // The same message is shown for every accepted request and does not
                            // say whether the username was found.
                            MainApplication.DisplayOKDialog("Check Your E-mail", "If the username is on file, an e-mail with instructions to reset your password is on its way.", this);
                        });
                    },
                    errors =>
                    {
                        RunOnUiThread(() =>
                        {
                            var detail = errors?.Errors?.FirstOrDefault()?.Detail;
                            MainApplication.DisplayOKDialog("Forgot Password", string.IsNullOrWhiteSpace(detail) ? Config.GeneralAPIError : detail, this);
                        });
                    }).Wait();
                });
            }, null, true, true, "Submit", "Cancel");
        }
    }
}
