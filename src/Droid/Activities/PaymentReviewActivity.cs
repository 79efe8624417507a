using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Portrait only. Amount, date and method are read from shared application state, not from the
    /// intent.
    /// </summary>
    [Activity(Label = "PaymentReviewActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    /*<summary>
     * Review a payment before it is submitted
     * </summary>
    */
    public class PaymentReviewActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_payment_review;

        private TextView PaymentAmount { get; set; }
        private TextView PaymentDate { get; set; }
        private TextView PaymentMethod { get; set; }
        private TextView Terms { get; set; }
        private Button BtnCancel { get; set; }
        private Button BtnSubmit { get; set; }

        /*<summary>
         * On create function to initialize this activty with the payment entry information
         * </summary>
         * <param name="savedInstanceState">A UI bundle to recreate the views with passed in data.</param>
        */
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Make a Payment");

            InitView();
        }

        public void InitView()
        {
            // Each view is null-checked so a layout without one of these ids still opens the
            // screen.
            PaymentAmount = FindViewById<TextView>(Resource.Id.review_amount);

            if (PaymentAmount != null)
            {
                PaymentAmount.Text = MainApplication.Shared.Activity_PaymentEntry_SelectedAmount.ToString("C2");
            }

            PaymentDate = FindViewById<TextView>(Resource.Id.review_date);

            if (PaymentDate != null)
            {
                PaymentDate.Text = MainApplication.Shared.Activity_PaymentEntry_SelectedDate.ToString("MM/dd/yyyy");
            }

            PaymentMethod = FindViewById<TextView>(Resource.Id.payment_method_nickname);

            // The nickname is shown only when a method was selected; a null nickname shows as
            // empty text.
            if (PaymentMethod != null && MainApplication.Shared.Activity_PaymentEntry_SelectedMethod != null)
            {
                PaymentMethod.Text = MainApplication.Shared.Activity_PaymentEntry_SelectedMethod.NICKNAME ?? "";
            }

            Terms = FindViewById<TextView>(Resource.Id.payment_review_authorization_terms_textview);

            if (Terms != null)
            {
                // Lets links embedded in the authorization terms text respond to taps.
                Terms.MovementMethod = LinkMovementMethod.Instance;
            }

            BtnCancel = FindViewById<Button>(Resource.Id.payment_review_cancel_button);

            if (BtnCancel != null)
            {
                BtnCancel.Click += BtnCancel_Click;
            }

            BtnSubmit = FindViewById<Button>(Resource.Id.payment_review_submit_button);

            if (BtnSubmit != null)
            {
                BtnSubmit.Click += BtnSubmit_Click;
            }
        }

        /*<summary>
         * Clear out local variables so that account info isn't stuck in memory
         * </summary>
        */
        public void Clear()
        {
            MainApplication.Shared.Activity_PaymentEntry_SelectedAmount = 0.00M;
            MainApplication.Shared.Activity_PaymentEntry_SelectedDate = DateTime.Now;
            MainApplication.Shared.Activity_PaymentEntry_SelectedMethod = null;
        }

        /*<summary>
         * On click function to cancel the current payment processing activty and return to dashboard
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The shared values are cleared only after the user confirms; dismissing the dialog
            // leaves them in place.
            MainApplication.DisplayOKDialog("Confirm", $"Are you sure you want to cancel?", this, () =>
            {
                Clear();

                var i = new Intent(this, typeof(DashboardActivity));
                // ClearTop with SingleTop brings back an existing dashboard instance and removes
                // the payment screens above it.
                i.AddFlags(ActivityFlags.ClearTop);
                i.AddFlags(ActivityFlags.SingleTop);
                i.AddFlags(ActivityFlags.NewTask);
                StartActivity(i);
            });
        }

        /*<summary>
    * On click function to process the payment process from the user side
    * </summary>
    * <param name="sender">Object type of else, which sent the request.</param>
    * <param name="e">The system event args for the view.</param>
   */
        private void BtnSubmit_Click(object sender, EventArgs e)
        {
            // The button stays off while the payment is sent and after it succeeds, so a second
            // tap cannot send it again; a failed request turns it back on.
            BtnSubmit.Enabled = false;

            // The service call and its Wait run on a worker thread so the UI thread is never
            // blocked.
            Task.Factory.StartNew(() =>
            {
                // Nothing is sent when the method id does not parse to a positive integer, and the
                // user gets no message in that case.
                var methodId = Input.GetSafeInteger(MainApplication.Shared.Activity_PaymentEntry_SelectedMethod.ID);

                if (methodId > 0)
                {
                    var request = new ApiRequest<MakePaymentRequest_5>();
                    request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                    request.input.ID = MainApplication.Shared.Activity_PaymentEntry_SelectedMethod.ID;
                    request.input.MOPAccountNumber = MainApplication.Shared.Activity_PaymentEntry_SelectedMethod.MOPNUMBER;
                    // The amount is sent as plain two-decimal text in any culture, for example
                    // 1234.5 becomes "1234.50".
                    request.input.PaymentAmount = MainApplication.Shared.Activity_PaymentEntry_SelectedAmount.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                    // The request always reports its source as "WEB".
                    request.input.From = "WEB";
                    // The date is sent as six digits: two for the month, two for the day and two
                    // for the year.
                    request.input.PaymentDate = MainApplication.Shared.Activity_PaymentEntry_SelectedDate.ToString("MMddyy");

                    Services.PaymentService.Payment_MakePayment_5(request, response =>
                    {
                        if (response != null)
                        {
                            // The success path touches views and starts an activity, so it runs on
                            // the UI thread.
                            RunOnUiThread(() =>
                            {
                                // Success is signalled by the text "true" in any letter case, not
                                // by a boolean.
                                if (response.Output.Result.ReturnStatus.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    var bundle = new Bundle();
                                    // The analytics event carries the same amount string that was
                                    // sent to the service.
                                    bundle.PutString("payment_amount", request.input.PaymentAmount);

                                    MainApplication.mFirebaseAnaltics.LogEvent("pay_bill", bundle);
                                    // Stores the result so the confirmation screen can read the
                                    // status and the authorization code.
                                    MainApplication.Shared.Activity_PaymentReview_Result = response.Output.Result;

                                    // ClearTop, SingleTop and NewTask replace the review screen
                                    // with the confirmation screen.
                                    var i = new Intent(this, typeof(PaymentConfirmActivity));

                                    i.AddFlags(ActivityFlags.ClearTop);
                                    i.AddFlags(ActivityFlags.SingleTop);
                                    i.AddFlags(ActivityFlags.NewTask);

                                    StartActivity(i);
                                }
                                else
                                {
                                    // A rejected payment shows the service's own message.
                                    MainApplication.DisplayOKDialog("Payment Error", response.Output.Result.ReturnMessage, this);
                                    BtnSubmit.Enabled = true;
                                }
                            });
                        }
                        else
                        {
                            MainApplication.DisplayOKDialog("Payment Error", "Please try again later.", this);
                            RunOnUiThread(() => BtnSubmit.Enabled = true);
                        }
                    }, error =>
                    {
                        MainApplication.DisplayOKDialog("Payment Error", "Please try again later.", this);
                        RunOnUiThread(() => BtnSubmit.Enabled = true);
                    }).Wait();
                }
            });
        }
    }
}
