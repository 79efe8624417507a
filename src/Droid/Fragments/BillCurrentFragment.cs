/*
 * Shows the signed-in account's billing summary (total balance, current amount due, past-due
 * amount, last payment) and three lists: in-progress payments, scheduled payments and
 * transactions. It also lets the user start a payment or open the latest bill as a PDF. OnCreate
 * builds three row adapters over lists the fragment owns, OnViewCreated looks up the views and
 * binds those adapters, and OnStart fires four independent background loads each time the fragment
 * starts. Each load's success callback moves to the UI thread through the host activity, refills
 * its list or labels, and shows or hides the matching container. The billing load also stores its
 * result in BillingInfo, which the download button later reads to choose the bill date sent with
 * the PDF request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

using Android.Content;
using Android.OS;

using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;

using AndroidX.Fragment.App;

using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Button = Android.Widget.Button;
using SolraFen.Droid.Activities;

namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// BecameVisible from IFragmentVisible is empty, so all loading happens in OnStart rather than
    /// on visibility changes.
    /// </summary>
    public class BillCurrentFragment : Fragment, IFragmentVisible
    {
        /// <summary>
        /// Last billing result, written only by the GetBillingInfo callback. It stays null until
        /// that callback runs, and BtnDownloadBill_Click treats null or an empty RecordIdSequence
        /// as having no bills.
        /// </summary>
        SolraFen.ViewModels.API.GetBillingInfoResult_1 BillingInfo;
        /// <summary>
        /// Row sources for the adapters, each row a three-string array. The same list instances are
        /// cleared and refilled in place, so the adapters built in OnCreate keep pointing at
        /// current data.
        /// </summary>
        private List<string[]> ScheduledPayments = new List<string[]>();
        private List<string[]> Transactions = new List<string[]>();
        private List<string[]> InProgressTrans = new List<string[]>();

        // TextViews in BillCurrentFragment
        TextView PersonalizedLoginAccountNum;

        /// <summary>
        /// Each ConstraintLayout container wraps one labelled section and is the unit whose
        /// Visibility the load callbacks switch.
        /// </summary>
        ConstraintLayout CurrentBalanceContainer;
        TextView LblTotalBalance;
        AppCompatTextView LblCurrentBalanceDue;
        ConstraintLayout LastPaymentContainer;
        AppCompatTextView LblLastPaymentApplied;

        ConstraintLayout PastDueBalanceContainer;
        AppCompatTextView LblPastDueBalance;

        ConstraintLayout InProgPaymentContainer;
        RecyclerView RVInProgPayment;
        /// <summary>
        /// Each list's layout manager is created in OnViewCreated from the view's context, so a new
        /// one is made whenever the view is rebuilt.
        /// </summary>
        RecyclerView.LayoutManager RVInProgPaymentLayoutManager;
        ThreeColRVAdapter RVInProgPaymentAdapter;

        ConstraintLayout SchedPaymentContainer;
        RecyclerView RVSchedPayment;
        RecyclerView.LayoutManager RVSchedPaymentLayoutManager;
        ThreeColRVAdapter RVScheduledPaymentAdapter;

        ConstraintLayout TransContainer;
        RecyclerView RVTrans;
        RecyclerView.LayoutManager RVTransLayoutManager;
        ThreeColRVAdapter RVTransAdapter;

        /// <summary>
        /// Click handlers are attached in OnViewCreated only when the button is found in the
        /// layout.
        /// </summary>
        Button BtnMakeAPayment;
        Button BtnDownloadBill;

        public static BillCurrentFragment NewInstance()
        {
            // An empty Bundle is attached so Arguments is not null, but no values are passed in.
            var fragment = new BillCurrentFragment { Arguments = new Bundle() };
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Adapters are created here, before any view exists, so they outlive view recreation
            // and stay bound to the list fields. OnViewCreated only attaches them to the
            // RecyclerViews.
            RVScheduledPaymentAdapter = new ThreeColRVAdapter(ScheduledPayments);
            RVTransAdapter = new ThreeColRVAdapter(Transactions);
            RVInProgPaymentAdapter = new ThreeColRVAdapter(InProgressTrans);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
          Bundle savedInstanceState)
        {
            // Reports this screen to analytics against the host activity each time the view is
            // built.
            MainApplication.SetFirebaseCurrentScreen(Activity, "BillCurrentFragment", "BillCurrentFragment");
            // Use this to return your custom view for this Fragment
            return inflater.Inflate(Resource.Layout.BillCurrentFragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // All lookups below depend on the inflated view. Button and list lookups are
            // null-checked, so a layout missing one leaves that feature unwired instead of
            // throwing.
            if (view != null)
            {
                BtnMakeAPayment = view.FindViewById<Button>(Resource.Id.BtnMakeAPayment);
                if (BtnMakeAPayment != null) { BtnMakeAPayment.Click += BtnMakeAPayment_Click; }

                BtnDownloadBill = view.FindViewById<Button>(Resource.Id.BtnDownloadBill);
                if (BtnDownloadBill != null) { BtnDownloadBill.Click += BtnDownloadBill_Click; }

                InProgPaymentContainer = view.FindViewById<ConstraintLayout>(Resource.Id.InProgPaymentContainer);
                RVInProgPayment = view.FindViewById<RecyclerView>(Resource.Id.RVInProgPayment);
                if (RVInProgPayment != null)
                {
                    // Lock the scrolling of the inner RV so that the outer Scroll View will scroll the whole container
                    RVInProgPayment.FocusableInTouchMode = false;

                    RVInProgPayment.SetAdapter(RVInProgPaymentAdapter);
                    // Vertical and not reversed, so rows appear top to bottom in list order.
                    RVInProgPaymentLayoutManager = new LinearLayoutManager(view.Context, LinearLayoutManager.Vertical, false);
                    RVInProgPayment.SetLayoutManager(RVInProgPaymentLayoutManager);
                }

                SchedPaymentContainer = view.FindViewById<ConstraintLayout>(Resource.Id.SchedPaymentContainer);
                RVSchedPayment = view.FindViewById<RecyclerView>(Resource.Id.RVSchedPayment);
                if (RVSchedPayment != null)
                {
                    // Lock the scrolling of the inner RV so that the outer Scroll View will scroll the whole container
                    RVSchedPayment.FocusableInTouchMode = false;

                    RVSchedPayment.SetAdapter(RVScheduledPaymentAdapter);
                    RVSchedPaymentLayoutManager = new LinearLayoutManager(view.Context, LinearLayoutManager.Vertical, false);
                    RVSchedPayment.SetLayoutManager(RVSchedPaymentLayoutManager);
                }

                TransContainer = view.FindViewById<ConstraintLayout>(Resource.Id.TransContainer);
                RVTrans = view.FindViewById<RecyclerView>(Resource.Id.RVTrans);
                if (RVTrans != null)
                {
                    // Lock the scrolling of the inner RV so that the outer Scroll View will scroll the whole container
                    RVTrans.FocusableInTouchMode = false;

                    RVTrans.SetAdapter(RVTransAdapter);
                    RVTransLayoutManager = new LinearLayoutManager(view.Context, LinearLayoutManager.Vertical, false);
                    RVTrans.SetLayoutManager(RVTransLayoutManager);
                }

                // Labels and containers are stored without null checks, and the load callbacks
                // write to them directly, so these ids must exist in the layout.
                PersonalizedLoginAccountNum = view.FindViewById<TextView>(Resource.Id.personalized_login_acct_num);
                LblTotalBalance = view.FindViewById<TextView>(Resource.Id.LblTotalBalance);
                LblCurrentBalanceDue = view.FindViewById<AppCompatTextView>(Resource.Id.LblCurrentBalanceDue);
                LblLastPaymentApplied = view.FindViewById<AppCompatTextView>(Resource.Id.LblLastPaymentApplied);
                LblPastDueBalance = view.FindViewById<AppCompatTextView>(Resource.Id.LblPastDueBalance);
                CurrentBalanceContainer = view.FindViewById<ConstraintLayout>(Resource.Id.CurrentBalanceContainer);
                LastPaymentContainer = view.FindViewById<ConstraintLayout>(Resource.Id.LastPaymentContainer);
                PastDueBalanceContainer = view.FindViewById<ConstraintLayout>(Resource.Id.PastDueBalanceContainer);
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            // So we can checkout if a user is logged in already or not
            // If a user is logged in already, then set their Account Number to their welcome username
            if (MainApplication.CurrentUserInfo != null && PersonalizedLoginAccountNum != null)
            {
                // For account number 12345 the header reads "Acc# 12345".
                PersonalizedLoginAccountNum.Text = "Acc# " + MainApplication.CurrentUserInfo.AccountNumber;
            }

            // The four loads start without waiting on each other, so their callbacks can finish in
            // any order. Each callback touches only its own list and views; GetBillingInfo also
            // sets BillingInfo. They run on every OnStart, so returning to this fragment reloads
            // everything.
            GetBillingInfo();
            GetScheduledPayments();
            GetTransactions();
            GetInProgressPayments();
        }


        public void BecameVisible()
        {
        }

        protected void GetBillingInfo()
        {
            // Runs the service call on a pool thread and blocks only that thread with Wait until
            // the call completes, keeping the UI thread free. The outer task is neither stored nor
            // awaited.
            Task.Factory.StartNew(() =>
            {
                // Get Current Balance
                BillingInfoService.Payment_GetBillingInfo_1(
                    request: new ApiRequest<BaseRequestViewModel> { input = { AccountNumber = MainApplication.CurrentUserInfo.AccountNumber } },

                    callback: (response) =>
                    {
                        // A null response is ignored, leaving the views as they were before this
                        // load.
                        if (response != null)
                        {
                            // Activity is null once the fragment is detached, so the ?. skips the
                            // update instead of touching views of an activity that is gone.
                            Activity?.RunOnUiThread(() =>
                            {
                                //apply billing data across all the Result objects in the BillingInfo object
                                BillingInfo = response.Output.Result;


                                //current amount owed
                                LblTotalBalance.Text = Input.FormatUSCurrency(Input.GetSafeUSCurrency(response.Output.Result.Calculated_Balance));

                                /*
                                 * if the result returned a value for the following sets, then we update the content with the balance amount and due date
                                 * otherwise, we just say there is no current balance due
                                 */
                                if (response.Output.Result.Balance_1to30_DueDate != "" && response.Output.Result.Balance_1to30_Amount != "")
                                    LblCurrentBalanceDue.Text = $"{Input.FormatUSCurrency(Input.GetSafeUSCurrency(response.Output.Result.Balance_1to30_Amount))} due on {response.Output.Result.Balance_1to30_DueDate}";
                                else
                                    LblCurrentBalanceDue.Text = $"No current balance due.";

                                // The total label is hidden only when the formatted balance text
                                // comes back empty.
                                LblTotalBalance.Visibility = string.IsNullOrEmpty(LblTotalBalance.Text) ? ViewStates.Gone : ViewStates.Visible;
                                // Both branches above set non-empty text (either the amount with
                                // its due date or the no-balance message), so the current-balance
                                // container is shown whenever this callback gets this far.
                                CurrentBalanceContainer.Visibility = string.IsNullOrEmpty(LblCurrentBalanceDue.Text) ? ViewStates.Gone : ViewStates.Visible;

                                //Check the Delinquent balance
                                decimal safePastDueAmount = Input.GetSafeUSCurrency(response.Output.Result.Delinquent_Balance);
                                //If past due balance is > $0, show this part of UI
                                if (safePastDueAmount > 0)
                                {
                                    // The text is the formatted delinquent amount followed by "
                                    // due immediately".
                                    LblPastDueBalance.Text = $"{Input.FormatUSCurrency(safePastDueAmount)} due immediately";
                                    // The whole past-due container is toggled, not just its label.
                                    ToggleDelinquentBalanceUIHidden(ViewStates.Visible);
                                }
                                else
                                {
                                    // Any past-due amount not above zero clears the label and
                                    // hides the past-due container, so a previous value is not
                                    // left on screen.
                                    LblPastDueBalance.Text = "";
                                    //otherwise, hide the past due balance from view
                                    ToggleDelinquentBalanceUIHidden(ViewStates.Gone);
                                }
                            });
                        }
                    },

                    errors: (error) =>
                    {
                        //on failure, do nothing
                    }).Wait();
            });
        }

        /// <summary>
        /// Scheduled payments come from PaymentService; the rows are shown in the order the service
        /// returns them.
        /// </summary>
        protected void GetScheduledPayments()
        {
            Task.Factory.StartNew(() =>
            {
                // Get Scheduled Payments
                PaymentService.Payment_GetScheduledPayment_1(
                    request: new ApiRequest<BaseRequestViewModel> { input = { AccountNumber = MainApplication.CurrentUserInfo.AccountNumber } },

                    callback: (response) =>
                    {
                        if (response != null)
                        {
                            Activity?.RunOnUiThread(() =>
                            {
                                // Only a non-empty result replaces the rows. An empty result hides
                                // the container but leaves the previous rows in the list.
                                if (response.Output.Result.RecordIdSequence.Count > 0)
                                {
                                    // Clearing before adding keeps a reload on a later OnStart
                                    // from appending duplicate rows.
                                    ScheduledPayments.Clear();

                                    //Add data to the List that will be the source for the RVAdapter
                                    response.Output.Result.RecordIdSequence.ForEach((ScheduledPayment) =>
                                    {
                                        // Row layout: amount and method number in the first
                                        // column, a blank middle column, and the scheduled date
                                        // last. For example, amount text A with MOPNUMBER 7 gives
                                        // "A to 7".
                                        ScheduledPayments.Add(new string[] { Input.FormatUSCurrency(Input.GetSafeUSCurrency(ScheduledPayment.AMOUNT)) + " to " + ScheduledPayment.MOPNUMBER, "", ScheduledPayment.SCHEDULEDDATE });
                                    });

                                    // The list was changed in place, so the adapter needs a full
                                    // data-set change notice to rebind every row.
                                    RVScheduledPaymentAdapter.NotifyDataSetChanged();

                                    //UPDATE UI
                                    UpdateScheduledPaymentsUI(ViewStates.Visible);
                                }
                                else
                                {
                                    //UPDATE UI
                                    UpdateScheduledPaymentsUI(ViewStates.Gone);
                                }
                            });
                        }
                    },

                    errors: (error) =>
                    {
                        //on failure, do nothing
                    }).Wait();
            });
        }

        /// <summary>
        /// Loads the account's transactions and fills the transactions list the same way the
        /// scheduled-payments load does.
        /// </summary>
        protected void GetTransactions()
        {
            Task.Factory.StartNew(() =>
            {
                // Get Transactions
                TransactionsService.Account_GetTransactions_1(
                    request: new ApiRequest<BaseRequestViewModel> { input = { AccountNumber = MainApplication.CurrentUserInfo.AccountNumber } },

                    callback: (response) =>
                    {
                        if (response != null)
                        {
                            Activity?.RunOnUiThread(() =>
                            {
                                // As with scheduled payments, an empty result only hides the
                                // container and does not clear old rows.
                                if (response.Output.Result.RecordIdSequence.Count > 0)
                                {
                                    Transactions.Clear();

                                    //Add data to the List that will be the source for the RVAdapter
                                    response.Output.Result.RecordIdSequence.ForEach((Transaction) =>
                                    {
                                        // Transaction rows put the description first, the date
                                        // second and the formatted amount third. This column order
                                        // differs from the scheduled-payment rows.
                                        Transactions.Add(new string[] { Transaction.DESCRIPTION, Transaction.TRANSACTIONDATE, Input.FormatUSCurrency(Input.GetSafeUSCurrency(Transaction.AMOUNT)) });
                                    });

                                    RVTransAdapter.NotifyDataSetChanged();

                                    // The container is shown only after the adapter has been told
                                    // about the new rows.
                                    UpdateTransactionsUI(ViewStates.Visible);
                                }
                                else
                                {
                                    UpdateTransactionsUI(ViewStates.Gone);
                                }
                            });
                        }
                    },

                    errors: (error) =>
                    {
                        //on failure, do nothing
                    }).Wait();
            });
        }

        /// <summary>
        /// This one call supplies both the last-payment amount and date and the in-progress payment
        /// rows.
        /// </summary>
        protected void GetInProgressPayments()
        {
            Task.Factory.StartNew(() =>
            {
                // Get Payment Info
                PaymentService.Payment_GetPaymentInfo_2(
                    request: new ApiRequest<BaseRequestViewModel> {
                        input =
                        {
                            AccountNumber = MainApplication.CurrentUserInfo.AccountNumber
                        } },

                    callback: (response) =>
                    {
                        if (response != null)
                        {
                            //Section: Payment Details
                            Activity?.RunOnUiThread(() =>
                            {
                                // A missing or empty last-payment date hides the whole
                                // last-payment row, even if an amount came back.
                                if (String.IsNullOrEmpty(response.Output.Result.LastPaymentDate))
                                {
                                    LastPaymentContainer.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    // The text reads as the formatted amount, " applied on ", then
                                    // the date string exactly as returned.
                                    LblLastPaymentApplied.Text = $"{Input.FormatUSCurrency(Input.GetSafeUSCurrency(response.Output.Result.LastPaymentAmount))} applied on {response.Output.Result.LastPaymentDate}";
                                    LastPaymentContainer.Visibility = ViewStates.Visible;
                                }

                                //Section: In Progress Transactions
                                if (response.Output.Result.RecordIdSequence.Count > 0)
                                {
                                    InProgressTrans.Clear();

                                    //Add data to the List that will be the source for the RVAdapter
                                    response.Output.Result.RecordIdSequence.ForEach((InProg) =>
                                    {
                                        // Only the first column is filled, with the amount and
                                        // method description joined by " to "; the other two
                                        // columns stay blank.
                                        InProgressTrans.Add(new string[] { Input.FormatUSCurrency(Input.GetSafeUSCurrency(InProg.Amount)) + " to " + InProg.MOPDescription, "", "" });

                                    });

                                    // The list was changed in place, so the adapter needs a full
                                    // data-set change notice to redraw the rows.
                                    RVInProgPaymentAdapter.NotifyDataSetChanged();

                                    // Update UI
                                    InProgressPaymentsUpdateUI(ViewStates.Visible);
                                }
                                else
                                {
                                    // Update UI
                                    InProgressPaymentsUpdateUI(ViewStates.Gone);
                                }
                            });
                        }
                    },

                    errors: (error) =>
                    {
                        //on failure, do nothing
                    }).Wait();
            });
        }

        /// <summary>
        /// Opens PaymentEntryActivity without passing any extras.
        /// </summary>
        protected void BtnMakeAPayment_Click(Object sender, EventArgs args)
        {
            // Activity is the host activity, used here as the context for the new screen.
            Intent StartPayment = new Intent(Activity, typeof(PaymentEntryActivity));
            StartActivity(StartPayment);
        }

        /// <summary>
        /// Requires GetBillingInfo to have finished with at least one record. Otherwise the user
        /// gets a "no bills" dialog straight away and no request is made.
        /// </summary>
        protected void BtnDownloadBill_Click(Object sender, EventArgs args)
        {
            //check if data is ready for API call
            if (BillingInfo != null && BillingInfo.RecordIdSequence.Count > 0)
            {
                // API call:
                Task.Factory.StartNew(() =>
                {
                    //Get the BILLEDDATE object from the BillingInfo after this method runs
                    if (MainApplication.CurrentUserInfo != null && DateTime.TryParseExact(BillingInfo.RecordIdSequence[0].BILLEDDATE, "MM/dd/yy", new CultureInfo("en-us"), DateTimeStyles.None, out DateTime yourDate))
                    {
                        // Reached only when a user is logged in and the first record's BILLEDDATE
                        // parses exactly as MM/dd/yy in US culture. If either check fails, the
                        // task ends with no message to the user.
                        ApiRequest<DownloadBillAsPDFRequest> request = new ApiRequest<DownloadBillAsPDFRequest>();

                        // grab account number
                        request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                        //sets the date variable to YYYYMMDD using the yourDate variable above
                        request.input.YYYYMMDD = yourDate.ToString("yyyyMMdd");

                        // The response is the raw bytes of the bill file.
                        PaymentService.Payment_DownloadBillAsPDF(
                        request: request,

                        callback: (response) =>
                        {
                            Activity?.RunOnUiThread(() =>
                            {
                                // A non-null body is either the PDF or an error text, and the
                                // check below tells them apart.
                                if (response != null)
                                {
                                    try
                                    {
                                        // The bytes are read as ASCII and upper-cased, so "error"
                                        // appearing anywhere in them, in any case, is treated as a
                                        // failed download and shows a toast instead of saving a
                                        // file.
                                        if (!Encoding.ASCII.GetString(response).ToUpper().Contains("ERROR"))
                                        {
                                            //send event to FIREBASE
                                            Bundle eventBundle = new Bundle();
                                            // Logs a select_content event with content_type "pdf"
                                            // to analytics before the file is written.
                                            eventBundle.PutString("content_type", "pdf");
                                            MainApplication.mFirebaseAnaltics.LogEvent("select_content", eventBundle);

                                            // file name
                                            string fileName = System.IO.Path.Combine(Activity.CacheDir.AbsolutePath, $"Bill-{request.input.YYYYMMDD}.pdf");

                                            //copy the data bytes retrieved from the API into the output file
                                            File.WriteAllBytes(fileName, response);

                                            //create a URI that points directly to the pdf file
                                            Android.Net.Uri BillPDF = FileProvider.GetUriForFile(Android.App.Application.Context, $"com.sydalin.mysolrafen.fileprovider", new Java.IO.File(fileName));

                                            //View the BillPDF file
                                            Intent intent = new Intent(Intent.ActionView);
                                            // The file is written to the app cache as
                                            // Bill-yyyyMMdd.pdf, so downloading the same bill
                                            // again overwrites it. The grant flag lets the
                                            // receiving viewer app read the FileProvider content
                                            // URI.
                                            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                                            intent.SetDataAndType(BillPDF, "application/pdf");
                                            // If no installed app can view PDFs, StartActivity
                                            // throws ActivityNotFoundException, which the catch
                                            // below turns into a toast.
                                            StartActivity(intent);
                                        }
                                        else
                                        {
                                            // The toast uses the application context, so it does
                                            // not depend on this fragment's activity.
                                            Toast.MakeText(Android.App.Application.Context, "File failed to download.", ToastLength.Long).Show();
                                        }

                                    }
                                    catch (ActivityNotFoundException e)
                                    {
                                        // Only ActivityNotFoundException is caught here, and the
                                        // message covers both the download and the missing-viewer
                                        // case.
                                        Toast.MakeText(Android.App.Application.Context, "File failed to download or pdf viewer does not exist.", ToastLength.Long).Show();
                                    }

                                }
                                else
                                {
                                    string message = "";
                                    string[] data = Encoding.ASCII.GetString(response ?? new byte[0]).Split('-');
                                    if (data.Length > 1)
                                    {
                                        message = data[1];
                                    }
                                    else
                                    {
                                        message = data[0];
                                    }

                                    // The dialog is shown through MainApplication.CurrentActivity
                                    // rather than this fragment's Activity.
                                    MainApplication.DisplayOKDialog("File Error", message, MainApplication.CurrentActivity);
                                }
                            });
                        },

                        errors: (error) =>
                        {
                            // A failed request shows a toast. It is the only load in this file
                            // whose failure callback reports anything to the user, on the UI thread.
                            Activity?.RunOnUiThread(() => Toast.MakeText(Android.App.Application.Context, "File failed to download.", ToastLength.Long).Show());
                        }).Wait();
                    }
                });
            }
            else
            {
                //You Have NO BILLS
                MainApplication.DisplayOKDialog("Bill Error", "You have no bills.", MainApplication.CurrentActivity);
            }
        }



        /// <summary>
        /// Each helper sets one container's Visibility. Callers pass Visible or Gone, and Gone also
        /// removes the section's space from the layout.
        /// </summary>
        private void InProgressPaymentsUpdateUI(ViewStates vs)
        {
            InProgPaymentContainer.Visibility = vs;
        }

        /// <summary>
        /// The scheduled-payments container is switched from the GetScheduledPayments callback on
        /// the UI thread.
        /// </summary>
        private void UpdateScheduledPaymentsUI(ViewStates vs)
        {
            SchedPaymentContainer.Visibility = vs;
        }

        /// <summary>
        /// The transactions container is switched from the GetTransactions callback on the UI
        /// thread.
        /// </summary>
        private void UpdateTransactionsUI(ViewStates vs)
        {
            TransContainer.Visibility = vs;
        }

        /// <summary>
        /// Despite its name, this helper hides or shows the past-due container depending on the
        /// value passed in; GetBillingInfo passes Visible only for a positive past-due amount.
        /// </summary>
        private void ToggleDelinquentBalanceUIHidden(ViewStates vs)
        {
            PastDueBalanceContainer.Visibility = vs;
        }
    }
}
