/*
 * Runs a fingerprint scan through FingerprintManagerCompat while the dialog is showing, then acts
 * on the outcome according to the mode set by Init. StartListening begins a scan on each start
 * with a fresh CancellationSignal. The nested AuthenticationCallback sends a success to Succeeded
 * on the UI thread. It sends failure, help and error text to the status label. StopListening
 * cancels the scan and sets SelfCancelled, so the error that the cancel produces is not shown.
 * Init has to be called before the view is created, because OnCreateView reads Enroll.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Hardware.Fingerprint;
using SolraFen.Droid.Activities;
using SolraFen.Utilities;
using CancellationSignal = AndroidX.Core.OS.CancellationSignal;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// Asks for a finger on the sensor. When enrolling (Change Password) a recognised finger stores
    /// the verified password behind the fingerprint; otherwise (sign-in) it signs in with it.
    /// </summary>
    public class FingerprintManagerApiDialogFragment : DialogFragment
    {
        /// <summary>
        /// Set by Init and held in memory. Enrolling stores it through Crypto.SetBiometry; sign-in
        /// hands it to LoginActivity.
        /// </summary>
        string Password { get; set; } = "";
        bool Enroll { get; set; }
        CancellationSignal Signal { get; set; }
        bool SelfCancelled { get; set; }

        TextView Status { get; set; }
        TextView Description { get; set; }
        Button BtnCancel { get; set; }

        public static FingerprintManagerApiDialogFragment NewInstance()
        {
            // Not cancelable: back or an outside tap cannot close it, so only success or the
            // Cancel button dismisses it.
            return new FingerprintManagerApiDialogFragment { Cancelable = false };
        }

        public void Init(string password, bool enroll)
        {
            // A null password is kept as an empty string.
            Password = password ?? "";
            Enroll = enroll;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.dialog_scanning_for_fingerprint, container, false);

            Status = view.FindViewById<TextView>(Resource.Id.fingerprint_status);
            Description = view.FindViewById<TextView>(Resource.Id.fingerprint_description);
            BtnCancel = view.FindViewById<Button>(Resource.Id.fingerprint_cancel_button);
            BtnCancel.Click += BtnCancel_Click;

            Description.Text = Enroll ? "Confirm your fingerprint to use it for signing in." : "Sign in with your fingerprint.";
            Status.Text = "Touch the fingerprint sensor.";

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            StartListening();
        }

        void StartListening()
        {
            SelfCancelled = false;
            Signal = new CancellationSignal();
            // No crypto object, flags 0 and no handler; each scan gets a new callback bound to
            // this fragment.
            FingerprintManagerCompat.From(Activity).Authenticate(null, 0, Signal, new AuthenticationCallback(this), null);
        }

        void StopListening()
        {
            if (Signal != null)
            {
                // Set before Cancel so that OnAuthenticationError, raised by the cancel, is
                // ignored.
                SelfCancelled = true;
                Signal.Cancel();
                // Clearing the signal makes a second call do nothing.
                Signal = null;
            }
        }

        void Succeeded()
        {
            // The scan is stopped before acting, so no further callbacks arrive.
            StopListening();
            // Captured before Dismiss, after which the fragment's Activity can become null.
            var activity = Activity;

            if (Enroll)
            {
                var password = Password;
                // The call is waited on, so it runs on a pool thread. Its result returns to the UI
                // thread through the captured activity.
                Task.Factory.StartNew(() =>
                {
                    Crypto.SetBiometry(password, saved =>
                    {
                        activity.RunOnUiThread(() =>
                        {
                            Dismiss();

                            // Only a ChangePasswordActivity host gets the confirmation; any other
                            // host just sees the dialog close.
                            if (saved && activity is ChangePasswordActivity changePassword)
                            {
                                changePassword.ShowFingerprintEnabledDialog();
                            }
                            else if (!saved)
                            {
                                // On failure the switch is turned off and an error dialog is
                                // shown.
                                UncheckFingerprintSwitch(activity);
                                MainApplication.DisplayOKDialog("Error", "Unable to enable fingerprint on this device.", activity);
                            }
                        });
                    }).Wait();
                });
            }
            else
            {
                Dismiss();
                (activity as LoginActivity)?.SignInWithFingerprint(Password);
            }
        }

        void ShowStatus(string text)
        {
            Activity?.RunOnUiThread(() =>
            {
                // Status is null until OnCreateView has run, so early callbacks change nothing.
                if (Status != null)
                {
                    Status.Text = text;
                }
            });
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            StopListening();
            var activity = Activity;
            Dismiss();

            if (Enroll)
            {
                // Cancelling enrolment turns the switch off, so it does not stay on without a
                // stored fingerprint.
                UncheckFingerprintSwitch(activity);
            }
        }

        // Turning the Change Password switch off also clears any stored fingerprint password.
        static void UncheckFingerprintSwitch(Android.App.Activity activity)
        {
            // Hosts without this switch give null, and nothing changes.
            var fingerprintSwitch = activity?.FindViewById<Switch>(Resource.Id.tvChangePassword_use_finger_print);
            if (fingerprintSwitch != null)
            {
                fingerprintSwitch.Checked = false;
            }
        }

        class AuthenticationCallback : FingerprintManagerCompat.AuthenticationCallback
        {
            readonly FingerprintManagerApiDialogFragment Owner;

            public AuthenticationCallback(FingerprintManagerApiDialogFragment owner)
            {
                Owner = owner;
            }

            public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
            {
                // Succeeded dismisses the dialog and touches views, so it is moved onto the UI
                // thread.
                Owner.Activity?.RunOnUiThread(() => Owner.Succeeded());
            }

            public override void OnAuthenticationFailed()
            {
                // A rejected finger does not end the scan, so the user can try again.
                Owner.ShowStatus("Fingerprint not recognized. Try again.");
            }

            public override void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
            {
                Owner.ShowStatus(helpString?.ToString() ?? "");
            }

            public override void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
            {
                // Errors caused by StopListening are skipped. Other errors show the system text,
                // or the fallback when there is none.
                if (!Owner.SelfCancelled)
                {
                    Owner.ShowStatus(errString?.ToString() ?? "Fingerprint unavailable. Use your password.");
                }
            }
        }
    }
}
