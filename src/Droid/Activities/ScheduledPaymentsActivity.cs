/*
 * Shows the user's scheduled payments in a vertical list, with a summary line giving their count
 * and total. The user can cancel a payment after confirming, or open the payment entry screen to
 * schedule a new one. OnCreate wires the views and binds the adapter to ScheduledPaymentsList,
 * then calls LoadPayments. LoadPayments fetches the payments on a background task and applies the
 * result on the UI thread. A successful cancel logs an analytics event and calls LoadPayments
 * again, so rows are always refreshed from the service rather than edited locally.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using Android.Gms.Common;
using SolraFen.Droid.Helpers;
using SolraFen.Services;
using System;
using SolraFen.Utilities;
using System.Linq;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "ScheduledPaymentsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScheduledPaymentsActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_scheduledpayments;

        Button BtnSchedeuleAPayment;

        RecyclerView RVScheduledPayments;
        RecyclerView.LayoutManager RVScheduledPaymentsLayoutManager;
        ScheduledPaymentsAdapter RVScheduledPaymentsAdapter;

        TextView LblScheduledPayments { get; set; }

        public GetScheduledPaymentResult_1 Payments { get; set; } = new GetScheduledPaymentResult_1();

        /// <summary>
        /// The adapter holds this same list instance, so LoadPayments clears and refills it in
        /// place; assigning a new list would leave the adapter showing the old rows.
        /// </summary>
        List<GetScheduledPaymentResultRecord_1> ScheduledPaymentsList = new List<GetScheduledPaymentResultRecord_1>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Manage Scheduled Payments");

            LblScheduledPayments = FindViewById<TextView>(Resource.Id.lblScheduledPayments);
            BtnSchedeuleAPayment = FindViewById<Button>(Resource.Id.btnSchedeuleAPayment);
            BtnSchedeuleAPayment.Click += ScheduleAPayment;

            RVScheduledPaymentsAdapter = new ScheduledPaymentsAdapter(ScheduledPaymentsList);
            RVScheduledPayments = FindViewById<RecyclerView>(Resource.Id.RVScheduledPayments);
            RVScheduledPayments.FocusableInTouchMode = false;
            RVScheduledPayments.SetAdapter(RVScheduledPaymentsAdapter);
            RVScheduledPaymentsLayoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            RVScheduledPayments.SetLayoutManager(RVScheduledPaymentsLayoutManager);
            // Item clicks report an adapter position, which RemoveSchedulePayments_Click uses as
            // an index into ScheduledPaymentsList.
            RVScheduledPaymentsAdapter.ItemClick += RemoveSchedulePayments_Click;

            LoadPayments();
        }

        /// <summary>
        /// The service call runs on a background task, and its Wait blocks only that task; the
        /// success callback switches to the UI thread before touching views or the list. A null
        /// response or a ReturnStatus of "false", in any letter case, leaves the screen unchanged,
        /// and errors open a dialog.
        /// </summary>
        public void LoadPayments()
        {
            // Payments is reset before the request, so it stays empty until a successful reply
            // replaces it.
            Payments = new GetScheduledPaymentResult_1();
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                PaymentService.Payment_GetScheduledPayment_1(
                new ApiRequest<BaseRequestViewModel>()
                {
                    input = { AccountNumber = MainApplication.CurrentUserInfo.AccountNumber },
                },
                response =>
                {
                    RunOnUiThread(() =>
                    {
                        if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        {
                            Payments = response.Output.Result;
                            // Each record's AMOUNT string goes through Input.GetSafeUSCurrency and
                            // the results are summed, and "C2" then formats the total as currency
                            // with two decimals.
                            var totalAmount = Payments.RecordIdSequence.Sum(x => Input.GetSafeUSCurrency(x.AMOUNT));
                            // The count is the number of records returned, so three records
                            // produce "You have 3 payment(s) scheduled totaling ...".
                            LblScheduledPayments.Text = $"You have {Payments.RecordIdSequence.Count} payment(s) scheduled totaling {totalAmount.ToString("C2")}.";

                            // The list is emptied and the adapter notified straight away, so a
                            // reply with no records shows an empty list; the second notify below
                            // runs only when rows were added.
                            ScheduledPaymentsList.Clear();
                            RVScheduledPaymentsAdapter.NotifyDataSetChanged();

                            foreach (var item in Payments.RecordIdSequence)
                            {
                                ScheduledPaymentsList.Add(item);
                            }

                            if (ScheduledPaymentsList.Count > 0)
                            {
                                RVScheduledPaymentsAdapter.NotifyDataSetChanged();
                            }
                        }
                    });
                },
                error =>
                {
                    MainApplication.DisplayOKDialog("Payment Error", error, this);
                }).Wait();
            });
        }

        protected void RemoveSchedulePayments_Click(object sender, ScheduledPaymentsAdapterClickEventArgs args)
        {
            // The tapped record is captured before the dialog opens, so the cancel request and the
            // analytics amount refer to that row even after LoadPayments refills the list.
            var PaymentToBeCancelled = ScheduledPaymentsList[args.Position];
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to remove this payment?", this, () =>
            {
                var request = new ApiRequest<CancelScheduledPaymentRequest_1>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                // Slashes are stripped from the scheduled date, so a value shaped like
                // "MM/DD/YYYY" is sent as "MMDDYYYY".
                request.input.ScheduledDate = PaymentToBeCancelled.SCHEDULEDDATE.Replace("/","");
                request.input.RefCode = PaymentToBeCancelled.REFCODE;

                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    PaymentService.Payment_CancelScheduledPayment_1(request,
                    response =>
                    {
                        RunOnUiThread(() =>
                        {
                            if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                            {
                                var bundle = new Bundle();
                                bundle.PutString("payment_amount", PaymentToBeCancelled.AMOUNT);
                                // The analytics event carries the cancelled payment's AMOUNT
                                // string as given by the service.
                                MainApplication.mFirebaseAnaltics.LogEvent("cancel_scheduled_payment", bundle);

                                // Reloading fetches the list and total again, so the cancelled row
                                // and the summary line update together.
                                LoadPayments();
                            }
                        });
                    },
                    error =>
                    {
                        MainApplication.DisplayOKDialog("Payment Error", "Please try again later.", this);
                    }).Wait();
                });
            });
        }

        //Event Handlers
        protected void ScheduleAPayment(object sender, System.EventArgs args)
        {
            var intent = new Intent(this, typeof(PaymentEntryActivity));
            // ClearTop with SingleTop reuses an existing PaymentEntryActivity in the task,
            // clearing the activities above it, instead of stacking a second copy.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }
    }
}
