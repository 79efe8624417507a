/*
 * Shows the outcome of a submitted payment, using the amount, date, method and review result that
 * earlier payment screens left in MainApplication.Shared. The summary and reference code are
 * filled only when a method is present and the stored result's ReturnStatus is "true", ignoring
 * case. After reading them, the code resets those shared values so they do not carry into a later
 * payment.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using System;
using static Android.Text.ClipboardManager;
using AndroidX.AppCompat.Widget;
using SolraFen.ViewModels.API;
using SolraFen.Models;
using Newtonsoft.Json;


namespace SolraFen.Droid.Activities
{
    [Activity(Label = "PaymentConfirmActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PaymentConfirmActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_payment_confirm;

        private TextView Summary { get; set; }
        private TextView RefCode { get; set; }
        private AppCompatButton BtnDashboard { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Make a Payment");

            InitView();
        }

        public void InitView()
        {
            Summary = FindViewById<TextView>(Resource.Id.payment_confirm_summary);
            RefCode = FindViewById<TextView>(Resource.Id.payment_confirm_refcode);

            BtnDashboard = FindViewById<AppCompatButton>(Resource.Id.payment_confirm_dashboard_button);

            if (BtnDashboard != null)
            {
                BtnDashboard.Click += BtnDashboard_Click;
            }

            if (MainApplication.Shared.Activity_PaymentEntry_SelectedMethod != null)
            {
                var message = "";
                // In a US culture an amount of 45.5 starts the message "$45.50 will be charged";
                // the date is written as MM/dd/yyyy.
                message += $"{MainApplication.Shared.Activity_PaymentEntry_SelectedAmount.ToString("C2")} will be charged ";
                message += $"to your {MainApplication.Shared.Activity_PaymentEntry_SelectedMethod.NICKNAME} on {MainApplication.Shared.Activity_PaymentEntry_SelectedDate.ToString("MM/dd/yyyy")}.";

                if (MainApplication.Shared.Activity_PaymentReview_Result != null && MainApplication.Shared.Activity_PaymentReview_Result.ReturnStatus.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (Summary != null)
                    {
                        Summary.Text = message;
                    }

                    if (RefCode != null)
                    {
                        // Hidden first so the line appears only when the result carries a
                        // non-empty authorization code.
                        RefCode.Visibility = ViewStates.Gone;

                        if (!string.IsNullOrEmpty(MainApplication.Shared.Activity_PaymentReview_Result.AuthorizationCode))
                        {
                            RefCode.Text = $"Your reference code is {MainApplication.Shared.Activity_PaymentReview_Result.AuthorizationCode}.";
                            RefCode.Visibility = ViewStates.Visible;
                        }
                    }
                }
            }

            // Runs whether or not the summary was filled, so a failed or missing result also
            // clears the shared values.
            Clear();
        }

        /*<summary>
         * Clear out all the local variables that are stored to prevent fragments from being stored
         * </summary>
        */
        public void Clear()
        {
            // Amount returns to zero, the date to now, and the method and result to null. A second
            // InitView would therefore skip the summary block.
            MainApplication.Shared.Activity_PaymentEntry_SelectedAmount = 0.00M;
            MainApplication.Shared.Activity_PaymentEntry_SelectedDate = DateTime.Now;
            MainApplication.Shared.Activity_PaymentEntry_SelectedMethod = null;
            MainApplication.Shared.Activity_PaymentReview_Result = null;
        }

        /*<summary>
         * On click function to process the event starting back to the dashboard
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnDashboard_Click(object sender, EventArgs e)
        {
            var i = new Intent(this, typeof(DashboardActivity));
            i.AddFlags(ActivityFlags.ClearTop);
            i.AddFlags(ActivityFlags.SingleTop);
            i.AddFlags(ActivityFlags.NewTask);
            StartActivity(i);
        }
    }
}
