/*
 * Lets the signed-in user set a new password and turn fingerprint sign-in on or off. On creation
 * it blocks until the stored biometry value is read, and a non-blank value marks fingerprint as
 * already enabled. Turning the switch on first checks device eligibility, then asks for the
 * account password, verifies it with LoginService.Authenticate on a background task and hands it
 * to the fingerprint dialog fragment; turning it off blanks the stored value. A password change
 * goes to IdentityService off the UI thread and, on success, clears any stored fingerprint, logs
 * the user out and opens LoginActivity. Every UI update from a callback is posted through
 * RunOnUiThread.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Widget;
using AndroidX.Fragment.App;
using SolraFen.Droid.Fragments;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API.Envoy;
using Newtonsoft.Json;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "ChangePasswordActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangePasswordActivity : BaseActivity
    {
        static readonly string TAG = "X:" + typeof(ChangePasswordActivity).Name;
        /// <summary>
        /// Created once in InitView and reused; Init is called with the verified password before
        /// each Show.
        /// </summary>
        private FingerprintManagerApiDialogFragment FingerprintDialogFragment;
        /// <summary>
        /// Tag under which the fingerprint dialog is added to SupportFragmentManager.
        /// </summary>
        private static readonly string DIALOG_FRAGMENT_TAG = "fingerprint_auth_fragment";

        protected override int LayoutResource => Resource.Layout.activity_change_password;

        EditText NewPassword { get; set; }
        EditText ConfirmPassword { get; set; }
        Switch UseFingerprintSwitch { get; set; }
        Button BtnCancel { get; set; }
        Button BtnUpdate { get; set; }

        /// <summary>
        /// True when fingerprint was already set up on entry; it guards the switch handler so that
        /// checking the switch to show existing state does not restart enrollment, and it is
        /// cleared whenever the switch goes off.
        /// </summary>
        bool FingerprintEnabled { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Change Password & Fingerprint");
            InitView();
        }

        public void InitView()
        {
            NewPassword = FindViewById<EditText>(Resource.Id.tvChangePassword_NewPassword);
            ConfirmPassword = FindViewById<EditText>(Resource.Id.tvChangePassword_ConfirmPassword);

            FingerprintDialogFragment = FingerprintManagerApiDialogFragment.NewInstance();
            UseFingerprintSwitch = FindViewById<Switch>(Resource.Id.tvChangePassword_use_finger_print);
            UseFingerprintSwitch.CheckedChange += UseFingerprintSwitch_CheckedChange;

            BtnCancel = FindViewById<Button>(Resource.Id.btnChangePassword_Cancel);
            BtnCancel.Click += BtnCancel_Click;
            BtnUpdate = FindViewById<Button>(Resource.Id.btnChangePassword_Submit);
            BtnUpdate.Click += BtnUpdate_Click;

            // Reads the stored biometry value; a blank value leaves the switch off and the flag
            // false.
            Crypto.GetBiometry(fingerprint =>
            {
                RunOnUiThread(() =>
                {
                    if (!string.IsNullOrWhiteSpace(fingerprint))
                    {//A fingerprint was found, so it is enabled.
                        // Set before Checked so that the CheckedChange raised by the next line
                        // sees FingerprintEnabled true and takes neither branch of the handler.
                        FingerprintEnabled = true;
                        UseFingerprintSwitch.Checked = true;
                    }
                });
            }).Wait(); //we want to wait right now, since we need the result to set the next object state's, like the location of the fingerprint switch

            // Starts with both password fields empty.
            Clear();
        }

        /// <summary>
        /// Three cases: on while not yet enabled runs enrollment; on while already enabled, as
        /// InitView sets it, does nothing; off clears the flag and the stored value. The error and
        /// cancel paths below set Checked to false, so they also pass through the off branch and
        /// leave no stored fingerprint behind.
        /// </summary>
        private void UseFingerprintSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked && !FingerprintEnabled)
            {//User is turning fingerprint on and we haven't done so before.
                // A blank result means the device can use fingerprint; any other text is the
                // reason it cannot, shown to the user in the else branch.
                var fingerprintEligibility = MainApplication.FingerprintEligibility();

                if (string.IsNullOrWhiteSpace(fingerprintEligibility))
                {
                    MainApplication.DisplayInputDialog("My SolraFen Password", "", "Enter your account password", "", true, this, password =>
                    {
                        // Authentication is waited on inside a background task so the UI thread is
                        // not held; each outcome posts back through RunOnUiThread.
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                LoginService.Authenticate(
                                    MainApplication.CurrentUserInfo.Username, 
                                    password, 
                                    response => //Success
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            // The password reaches the fragment only after
                                            // Authenticate has accepted it for the current
                                            // username.
                                            FingerprintDialogFragment.Init(password, true);
                                            FingerprintDialogFragment.Show(SupportFragmentManager, DIALOG_FRAGMENT_TAG);
                                        });
                                    }, 
                                    errors => //Error
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            // Unchecking here also runs the off branch, clearing
                                            // FingerprintEnabled and the stored biometry.
                                            UseFingerprintSwitch.Checked = false;
                                            MainApplication.DisplayOKDialog("Error", "Unable to verify password.", this, null, null, false, true);
                                        });
                                    }
                                ).Wait();
                            }
                            catch(Exception)
                            {
                                // An exception from Authenticate or its Wait gets the same message
                                // as a rejected password.
                                RunOnUiThread(() =>
                                {
                                    UseFingerprintSwitch.Checked = false;
                                    MainApplication.DisplayOKDialog("Error", "Unable to verify password.", this, null, null, false, true);
                                });
                            }
                        });
                    }, () =>
                    {//Cancel
                        // Dismissing the password prompt reverts the toggle, which in turn clears
                        // any stored biometry.
                        UseFingerprintSwitch.Checked = false;
                    }, true, true);
                }
                else
                {
                    // Reverts the user's toggle because the device is not eligible.
                    UseFingerprintSwitch.Checked = false;
                    MainApplication.DisplayOKDialog("Error", fingerprintEligibility, this, null, null, false, true);
                }
            }
            else if(!e.IsChecked)
            {
                FingerprintEnabled = false;
                // The stored value is blanked on a background task, off the UI thread.
                Task.Factory.StartNew(() =>
                {
                    //Delete this in case the user looked at the dialog and canceled or hit the back button.
                    Crypto.SetBiometry("", (set) => { }).Wait();
                });
            }
            
        }

        public void ShowFingerprintEnabledDialog()
        {
            MainApplication.DisplayOKDialog("Success", "Fingerprint is now enabled.", this, null, null, false, true);
        }

        public void Clear()
        {
            NewPassword.Text = "";
            ConfirmPassword.Text = "";
        }

        /// <summary>
        /// An empty new password does nothing and shows no message; a mismatch clears both fields
        /// and asks for retyping; only a non-empty matching pair reaches ChangePassword. Example:
        /// "abc" and "abd" show the mismatch dialog, while "" and "" do nothing.
        /// </summary>
        public void Save()
        {
            bool match = NewPassword.Text == ConfirmPassword.Text;
            if (NewPassword.Text.Length > 0)
            {
                if (match)
                {
                    ChangePassword();
                }
                else
                {
                    Clear();
                    MainApplication.DisplayOKDialog("Save Error", "New Password entered does not match. Please re-type new password.", this, null, null, false, true);
                }
            }
        }

        private void ChangePassword()
        {
            var updateInfo = new Identity_UpdateUser_1();
            // Falls back to an empty id when no user info is set.
            updateInfo.Data.Id = MainApplication.CurrentUserInfo?.Username ?? "";
            updateInfo.Data.Attributes.Password1 = NewPassword.Text;
            // Both password attributes carry the new password, since Save has already checked that
            // the confirmation equals it.
            updateInfo.Data.Attributes.Password2 = NewPassword.Text;

            // The update request runs on a background task and every result is posted back to the
            // UI thread.
            Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_UpdateUser_1(
                            Config.CurrentUserInfo.Username,
                            updateInfo,
                            userResponse =>
                            {
                                RunOnUiThread(() =>
                                {
                                    Clear();
                                    // A null response counts as failure and gets the generic retry
                                    // message.
                                    if (userResponse != null)
                                    {//success. Delete any saved fingerprint, since it needs to be set up again.
                                        Crypto.GetBiometry(fingerprint =>
                                        {
                                            if (!string.IsNullOrWhiteSpace(fingerprint))
                                            {
                                                Crypto.SetBiometry("", (set) => { }).Wait();
                                            }
                                        }).Wait();

                                        MainApplication.DisplayOKDialog("Success", "Password updated successfully. Please login using your new password.", this, () =>
                                        {
                                            // Runs only after the user dismisses the success
                                            // dialog: logs out, then opens LoginActivity with
                                            // ClearTop and SingleTop, so if a login screen is
                                            // already in the task, the activities above it are
                                            // closed and that instance is reused.
                                            MainApplication.HandleLogOut(null, null);
                                            Intent intent = new Intent(this, typeof(LoginActivity));
                                            intent.AddFlags(ActivityFlags.ClearTop);
                                            intent.AddFlags(ActivityFlags.SingleTop);
                                            MainApplication.CurrentActivity.StartActivity(intent);
                                        }, null, false, true);
                                    }
                                    else
                                    {
                                        MainApplication.DisplayOKDialog("Save Error", "Unable to update password. Please try again later.", this, null, null, false, true);
                                    }
                                });
                            },
                            error =>
                            {
                                RunOnUiThread(() =>
                                {
                                    Clear();
                                    // Every error callback shows this same requirements message,
                                    // whatever the error holds.
                                    MainApplication.DisplayOKDialog("Save Error", "Password does not meet the requirements.", this, null, null, false, true);
                                });
                            }
                            ).Wait();
            });
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            // Finish runs only if the user confirms; the second callback does nothing, leaving the
            // screen as it was.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () => Finish(), () => { }, true, true);
        }

        void BtnUpdate_Click(object sender, EventArgs e)
        {
            Save();
        }
    }
}
