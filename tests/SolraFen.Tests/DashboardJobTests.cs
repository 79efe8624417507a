/*
 * These tests cover signing in, the session and the home screen. DeviceSession.Boot starts the app
 * on a data folder, and DeviceSession.SignIn also signs in. Besides the screen dumps, the tests
 * read the static session state on Config and MainApplication. They fire its timers at once with
 * Change(0, Timeout.Infinite) to drive the token refresh, the inactivity sign-out and the refresh
 * failure without waiting.
 */
using System;
using System.IO;
using System.Threading;
using SolraFen.Droid;
using SolraFen.Shared;
using MonkeyCache.SQLite;
using SolraFen.Utilities;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Sign in, session and home on the device against the in-process API stand-in.</summary>
    [Collection("Device")]
    public class DashboardJobTests
    {
        /// <summary>
        /// A new GUID in "N" form (32 hex digits) gives each call its own folder, so a test can
        /// boot twice on the same folder while other tests start clean.
        /// </summary>
        static string Folder() => Path.Combine(Path.GetTempPath(), "solrafen-device-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void SignInChecksTheFieldsAndThePasswordThenOpensTheDashboardAndRemembersTheUsername()
        {
            var folder = Folder();
            var phone = DeviceSession.Boot(folder);
            phone.Run("tap btnLogIn");
            Assert.Contains("\"Please enter your username and password.\"", phone.Run("tap loginLoginButton"));
            phone.Run("tap dialog_actions_confirm_button");
            phone.Run("type loginUsername mockuser01");
            phone.Run("type loginPassword Wrong-01");
            Assert.Contains("\"The username or password is incorrect.\"", phone.Run("tap loginLoginButton"));
            phone.Run("tap dialog_actions_confirm_button");
            phone.Run("type loginPassword Northwind-01");
            phone.Run("check loginRememberUsername on");
            // The show-password toggle makes the dump print the typed password.
            Assert.Contains("loginPassword  EditText  \"Northwind-01\"", phone.Run("tap loginShowPasswordBtn"));
            var home = phone.Run("tap loginLoginButton");
            Assert.StartsWith("== DashboardActivity", home);
            Assert.Contains("\"Acc# 1000001\"", home);
            // Sign-in fills both Config and MainApplication with the same user and token, and it
            // starts the refresh timer.
            Assert.Equal("1000001", Config.CurrentUserInfo.AccountNumber);
            Assert.Equal(Config.CurrentUser.AccessToken, MainApplication.CurrentUser.AccessToken);
            Assert.NotNull(MainApplication.AuthTimer);
            phone.Quit();

            // A second boot on the same folder after Quit shows the remembered username and
            // switch.
            var later = DeviceSession.Boot(folder).Screen();
            Assert.Contains("loginUsername  EditText  \"mockuser01\"", later);
            Assert.Contains("\"Remember username\"  on", later);
        }

        [Fact]
        public void ForgotPasswordMailsALinkAndRegisterOpensTheWebSite()
        {
            var phone = DeviceSession.Boot();
            phone.Run("tap btnLogIn");
            phone.Run("tap loginTxtFgtPassword");
            phone.Run("type dialog_input");
            Assert.Contains("\"Please enter your username.\"", phone.Run("tap dialog_actions_confirm_button"));
            phone.Run("tap dialog_actions_confirm_button");
            phone.Run("tap loginTxtFgtPassword");
            phone.Run("type dialog_input mockuser01");
            Assert.Contains("\"Check Your E-mail\"", phone.Run("tap dialog_actions_confirm_button"));
            phone.Run("tap dialog_actions_confirm_button");
            // Register opens the web site outside the app through a VIEW intent.
            Assert.Contains("outside app: android.intent.action.VIEW https://www.cableportal.example/register", phone.Run("tap loginRegisterButton"));
        }

        [Fact]
        public void FingerprintSignsInWithThePasswordStoredBehindIt()
        {
            var phone = DeviceSession.Boot();
            // Stores Northwind-05 behind the fingerprint before sign-in. Wait blocks until the
            // callback has asserted the save.
            Crypto.SetBiometry("Northwind-05", saved => Assert.True(saved)).Wait();
            phone.Run("tap btnLogIn");
            phone.Run("type loginUsername mockuser05");
            // The fingerprint prompt pairs the typed username with the stored password; a failed
            // read asks again, and a good read signs in.
            Assert.Contains("\"Sign in with your fingerprint.\"", phone.Run("tap loginFingerprint"));
            Assert.Contains("\"Fingerprint not recognized. Try again.\"", phone.Run("finger fail"));
            var home = phone.Run("finger ok");
            Assert.StartsWith("== DashboardActivity", home);
            Assert.Contains("\"Acc# 1000005\"", home);
        }

        [Fact]
        public void TheTokenIsRefreshedAFailedRefreshOrInactivitySignsOutAndSignOutEmptiesTheCache()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            var first = MainApplication.CurrentUser;
            var timer = MainApplication.AuthTimer;
            // With the expiration in the past, firing the timer now makes it refresh, and the next
            // screen is read after the access token has changed.
            MainApplication.AuthenticationExpiration = DateTime.MinValue;
            MainApplication.AuthTimer.Change(0, Timeout.Infinite);
            Assert.Contains("\"Acc# 1000001\"", phone.Run("menu action_home"));
            Assert.NotEqual(first.AccessToken, MainApplication.CurrentUser.AccessToken);
            // The refresh's timer replaces the first one.
            Assert.False(timer.Change(0, Timeout.Infinite));
            // The timer's tick refreshes even when it comes a moment before AuthenticationExpiration.
            var second = MainApplication.CurrentUser;
            MainApplication.ScheduleAuthenticationRefresh(1);
            MainApplication.AuthTimer.Change(0, Timeout.Infinite);
            phone.Run("menu action_home");
            Assert.NotEqual(second.AccessToken, MainApplication.CurrentUser.AccessToken);

            // Putting back the first refresh token, which has already been used, makes the next
            // refresh fail. The failure signs out to LoginActivity and clears CurrentUser.
            MainApplication.CurrentUser.RefreshToken = first.RefreshToken;
            MainApplication.AuthenticationExpiration = DateTime.MinValue;
            MainApplication.AuthTimer.Change(0, Timeout.Infinite);
            Assert.StartsWith("== LoginActivity", phone.Run("show"));
            Assert.Null(MainApplication.CurrentUser);

            phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            // Firing the inactivity timer at once shows the notice; dismissing it leads to the
            // login screen with Config.CurrentUser cleared.
            MainApplication.SessionTimer.Change(0, Timeout.Infinite);
            Assert.Contains("\"You have been logged out due to inactivity for security reasons.\"", phone.Run("show"));
            Assert.StartsWith("== LoginActivity", phone.Run("tap dialog_actions_confirm_button"));
            Assert.Null(Config.CurrentUser);

            phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            // The probe entry shows that sign-out empties the whole Barrel cache, not only the
            // app's own keys.
            Barrel.Current.Add("probe", "cached", TimeSpan.FromHours(1));
            phone.Run("menu home");
            Assert.StartsWith("== LoginActivity", phone.Run("tap btn_sign_out"));
            Assert.Null(MainApplication.CurrentUserInfo);
            Assert.Empty(Barrel.Current.GetKeys());
        }

        [Fact]
        public void AfterASignOutTheNextCustomerSeesOnlyTheirOwnPhoneTileAndSecurePlusOffer()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            Assert.Contains("Home_BtnPhone", phone.Screen());
            Assert.Contains("\"+$4.99/mo\"", phone.Run("tap Home_BtnInternet"));
            phone.Run("menu home");
            phone.Run("menu home");
            // Signs out and signs in as mockuser10 on the same phone. The missing phone tile and
            // the Secure Plus price show that home is rebuilt for the new customer.
            phone.Run("tap btn_sign_out");
            phone.Run("type loginUsername mockuser10");
            phone.Run("type loginPassword Northwind-10");
            var home = phone.Run("tap loginLoginButton");
            Assert.Contains("\"Acc# 1000010\"", home);
            Assert.DoesNotContain("Home_BtnPhone", home);
            Assert.Contains("service_secure_plus_price_text  TextView  \"+$4.99/mo\"", phone.Run("tap Home_BtnInternet"));
        }

        [Fact]
        public void HomeShowsTheAccountAtAGlanceAndItsTilesTabsAndSideMenuOpenTheirScreens()
        {
            var home = DeviceSession.SignIn("mockuser01", "Northwind-01").Screen();
            // mockuser01 has a $20.00 payment in progress, the same one the bill screen lists as
            // scheduled.
            Assert.Contains("Home_LblInProgPayment  AppCompatTextView  \"$20.00\"", home);
            Assert.Contains("\"SETUP AUTOPAY\"", home);
            Assert.Contains("Home_BtnPhone", home);

            var phone = DeviceSession.SignIn("mockuser04", "Northwind-04");
            home = phone.Screen();
            // mockuser04 has a balance of $129.98, $25.00 due immediately and a card ending in
            // 4444 that expires soon.
            foreach (var text in new[] { "\"Hi Omar!\"", "\"Acc# 1000004\"", "Home_LblHomeBalanceDue  TextView  \"$129.98\"", "\"$25.00 due immediately\"", "ending in 4444 card is set to expire soon", "\"VIEW BILL\"", "Home_BtnInternet", "Home_BtnTV" })
            {
                Assert.Contains(text, home);
            }
            Assert.DoesNotContain("Home_BtnPhone", home);
            Assert.StartsWith("== ManageMOPActivity", phone.Run("tap Home_LblExpiringCard"));
            phone.Run("back");
            Assert.StartsWith("== PPVIndexActivity", phone.Run("tap Home_BtnTV"));
            phone.Run("back");
            Assert.Contains("\"Bills\"  selected", phone.Run("tap Home_BtnViewBillDetails"));
            Assert.Contains("\"Support\"  selected", phone.Run("menu action_support"));
            var menu = phone.Run("menu home");
            // As with the missing phone tile, the menu has no "Check Voicemail" for this customer.
            Assert.Contains("homefi_side_menu_items  ListView  11 items", menu);
            Assert.DoesNotContain("Check Voicemail", menu);
            Assert.StartsWith("== ScheduledPaymentsActivity", phone.Run("tap homefi_side_menu_items 5"));
            phone.Run("back");
            phone.Run("menu home");
            // Side menu item 0 opens My Account; back from its third tab returns to the account
            // screen with editAccount.
            Assert.Contains("\"My Account\"  selected", phone.Run("tap homefi_side_menu_items 0"));
            phone.Run("tap navigationMenu 2");
            Assert.Contains("editAccount", phone.Run("back"));
        }

        [Fact]
        public void TheAppReviewIsOfferedOnALaterLaunchNotTheFirst()
        {
            var folder = Folder();
            // The first sign-in on this folder counts as the first launch, so the review prompt
            // only appears on the boot that follows.
            DeviceSession.SignIn("mockuser09", "Northwind-09", folder).Quit();
            var phone = DeviceSession.Boot(folder);
            phone.Run("type loginPassword Northwind-09");
            phone.Run("type loginUsername mockuser09");
            Assert.Contains("\"Enjoying the app?\"", phone.Run("tap loginLoginButton"));
            Assert.Contains("outside app: android.intent.action.VIEW market://details?id=", phone.Run("tap dialog_actions_confirm_button"));
        }
    }
}
