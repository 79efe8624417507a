/*
 * Runs the Make a Payment screen, where the user picks an amount, a date and a payment method
 * before moving on to review. InitView binds the views and starts two background fetches, billing
 * info and payment methods. Each service callback switches to the UI thread before touching views,
 * and the methods callback then starts the pending-payments fetch. BillingInfo, PaymentMethods and
 * the min/max payment dates are shared between these callbacks, the date picker listeners and the
 * Next button. Next validates the choices, stores them in MainApplication.Shared and opens the
 * review screen.
 */
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Content;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Text;
using System;
using System.Linq;
using SolraFen.Services;
using System.Collections.Generic;
using SolraFen.Utilities;
using SolraFen.Droid.Helpers;
using SolraFen.Droid.Fragments;
using System.Threading.Tasks;
using System.Globalization;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Locked to portrait. The view properties below are filled once by InitView and then updated
    /// in place by the data callbacks.
    /// </summary>
    [Activity(Label = "PaymentEntryActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PaymentEntryActivity : BaseActivity
    {
        public PaymentEntryActivity()
        {
        }

        #region Local Properties
        protected override int LayoutResource => Resource.Layout.PaymentEntry;
        private ConstraintLayout CurrentBalanceContainer { get; set; }
        private ConstraintLayout PendingPaymentContainer { get; set; }
        private ConstraintLayout PastDueContainer { get; set; }
        private ConstraintLayout AutoPayContainer { get; set; }
        private TextView EyebrowLabel { get; set; }
        private TextView AccountNumber { get; set; }
        private TextView TotalBalance { get; set; }
        private AppCompatTextView CurrentBalanceDescription { get; set; }
        private AppCompatTextView PendingPaymentDescription { get; set; }
        private AppCompatTextView PastDueDescription { get; set; }
        private EditText PaymentAmount { get; set; }
        private EditText PaymentDate { get; set; }
        private Spinner PaymentMethodSpinner { get; set; }
        private Button BtnNext { get; set; }
        private Button BtnCancel { get; set; }
        private AppCompatButton BtnManageMOP { get; set; }
        /// <summary>
        /// The three Selected values are written by the spinner handler and by BtnNext_Click, and
        /// are then copied into shared application state for the next screen.
        /// </summary>
        public decimal SelectedAmount { get; set; }
        public System.DateTime SelectedDate { get; set; }
        public GetMOPResultRecord_1 SelectedMethod { get; set; }
        public Button AutoPayCTA { get; set; }
        public TextView AutoPayMsg { get; set; }
        #endregion

        #region Lifecycle Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Make a Payment");
            InitView();
        }
        /// <summary>
        /// OnRestart runs when the user comes back to this stopped screen, for example from the
        /// auto pay or payment method screens. Billing data and payment methods are fetched again
        /// so changes made there appear here.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();

            GetBillingInfo();
            GetPaymentMethods();
        }
        #endregion

        #region View Methods
        /// <summary>
        /// Binds every view, wires its handlers and starts the first data load. Each handler is
        /// attached only when its view was found, so a layout without one of these ids does not
        /// crash here.
        /// </summary>
        public void InitView()
        {
            // Setup UI elements
            CurrentBalanceContainer = FindViewById<ConstraintLayout>(Resource.Id.currentBalanceInputContainer);
            PendingPaymentContainer = FindViewById<ConstraintLayout>(Resource.Id.pendingPaymentInputContainer);
            PastDueContainer = FindViewById<ConstraintLayout>(Resource.Id.pastDueInputContainer);
            AutoPayContainer = FindViewById<ConstraintLayout>(Resource.Id.autoPayInputContainer);

            EyebrowLabel = FindViewById<TextView>(Resource.Id.paymentEntry_eyebrow);
            TotalBalance = FindViewById<TextView>(Resource.Id.totalBalanceText);
            AutoPayMsg = FindViewById<TextView>(Resource.Id.autoPayMessage);

            CurrentBalanceDescription = FindViewById<AppCompatTextView>(Resource.Id.autoPayPaymentDate);
            PendingPaymentDescription = FindViewById<AppCompatTextView>(Resource.Id.pendingPaymentDate);
            PastDueDescription = FindViewById<AppCompatTextView>(Resource.Id.pastDueDate);

            PaymentMethodSpinner = FindViewById<Spinner>(Resource.Id.paymentMethods);

            PaymentAmount = FindViewById<EditText>(Resource.Id.paymentAmount);
            if (PaymentAmount != null) {
                PaymentAmount.AddTextChangedListener(new MoneyMask());
                PaymentAmount.FocusChange += PaymentAmount_FocusChange;
            }
            
            PaymentDate = FindViewById<EditText>(Resource.Id.paymentDate);
            if (PaymentDate != null) {
                // With InputType set to Null the keyboard cannot type into the field, so the date
                // can only come from the picker listeners.
                PaymentDate.InputType = InputTypes.Null;
                // Any change to the date text rebuilds the picker listeners, so the next time the
                // picker opens it starts on the date just chosen.
                PaymentDate.TextChanged += PaymentDate_TextChanged;

                // If the field is empty, this call writes today's date into it. That fires
                // TextChanged, which calls SetPaymentDatePicker again; the second call sees
                // non-empty text, so the chain stops there.
                SetPaymentDatePicker();
            }

            BtnNext = FindViewById<Button>(Resource.Id.btnNext);
            if (BtnNext != null) { BtnNext.Click += BtnNext_Click; }
            BtnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            if (BtnCancel != null) { BtnCancel.Click += BtnCancel_Click; }
            BtnManageMOP = FindViewById<AppCompatButton>(Resource.Id.enrollAutoPayCTA);
            if (BtnManageMOP != null) { BtnManageMOP.Click += BtnManageMOP_Click; }
            AutoPayCTA = FindViewById<Button>(Resource.Id.setupAutoPayCTA);
            if (AutoPayCTA != null) { AutoPayCTA.Click += BtnSetupAutoPay_Click; }

            AccountNumber = FindViewById<TextView>(Resource.Id.activityAccountNumber);
            // The account label is filled only when user info is present; otherwise it keeps the
            // layout's text.
            if (MainApplication.CurrentUserInfo != null && AccountNumber != null) { AccountNumber.Text = "Acc# " + MainApplication.CurrentUserInfo.AccountNumber; }

            GetBillingInfo();
            GetPaymentMethods();
        }
        #endregion


        #region Data Methods
        public void GetBillingInfo()
        {
            // The service call runs on a worker task, and .Wait() blocks that worker, not the UI
            // thread, until the call finishes. The callbacks therefore arrive off the UI thread.
            Task.Factory.StartNew(() =>
            {
                BillingInfoService.Payment_GetBillingInfo_1(new ApiRequest<BaseRequestViewModel>()
                {
                    input =
                    {
                        AccountNumber = MainApplication.CurrentUserInfo.AccountNumber
                    }
                },
                (response) =>
                {
                    if (response != null)
                    {
                        // Views may only be changed on the UI thread, so every update below is
                        // posted through RunOnUiThread.
                        RunOnUiThread(() =>
                        {
                            BillingInfo = response.Output.Result;

                            // Setup payment milestone dates
                            MinPaymentDate = DateTime.Today.Date;
                            DateTime dateTime = DateTime.Today.Date;
                            // On a failed parse, TryParse leaves dateTime at DateTime.MinValue, so
                            // it is reset to today. In that case both min and max are today, and
                            // the picker offers only today.
                            if (!DateTime.TryParse(BillingInfo.MaxScheduleDate, out dateTime))
                            {
                                dateTime = DateTime.Today.Date;
                            }

                            // A non-empty AutoPay_MOP is treated as enrolled: the auto pay info
                            // container is shown and the setup button is hidden. An empty or null
                            // value does the reverse.
                            if (!string.IsNullOrEmpty(response.Output.Result.AutoPay_MOP))
                            {
                                AutoPayContainer.Visibility = ViewStates.Visible;
                                AutoPayCTA.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                AutoPayContainer.Visibility = ViewStates.Gone;
                                AutoPayCTA.Visibility = ViewStates.Visible;
                            }

                            MaxPaymentDate = dateTime;

                            // The picker listeners copy the min and max dates when they are built,
                            // so they must be rebuilt after MinPaymentDate and MaxPaymentDate
                            // change.
                            SetPaymentDatePicker();

                            // Setup amount due
                            TotalBalance.Text = Input.GetSafeCurrency(BillingInfo.Calculated_Balance, CultureInfo.InvariantCulture).ToString("C2");
                           
                            // Current balance data/visibility
                            if (
                                !string.IsNullOrEmpty(BillingInfo.Balance_1to30_DueDate) &&
                                !string.IsNullOrEmpty(BillingInfo.Balance_1to30_Amount)
                            )
                            {
                                // Both the due date and the amount must be non-empty to show this
                                // row. The text then depends on whether the due date parses.
                                CurrentBalanceContainer.Visibility = ViewStates.Visible;

                                DateTime today = DateTime.Now.Date;
                                // When the due date parses, it is written as abbreviated weekday,
                                // abbreviated month and unpadded day after the amount, e.g. an
                                // amount plus " due on " plus that date. When it does not parse,
                                // only the amount is shown.
                                if (!DateTime.TryParse(BillingInfo.Balance_1to30_DueDate, out today)) 
                                {
                                    CurrentBalanceDescription.Text = (BillingInfo.Balance_1to30_Amount != "") ? 
                                        Input.GetSafeUSCurrency(BillingInfo.Balance_1to30_Amount).ToString("C2") : 
                                        "No current balance due.";
                                }
                                else 
                                {
                                    CurrentBalanceDescription.Text = (BillingInfo.Balance_1to30_DueDate != "" && BillingInfo.Balance_1to30_Amount != "") ? 
                                        Input.GetSafeUSCurrency(BillingInfo.Balance_1to30_Amount).ToString("C2") + " due on " + today.ToString("ddd, MMM d") : 
                                        "No current balance due.";
                                }
                                
                            }
                            else 
                            {
                                CurrentBalanceContainer.Visibility = ViewStates.Gone;
                            }

                            // Delinquent balance data/visibility
                            decimal delinquentBalanceAmount = !string.IsNullOrEmpty(response.Output.Result.Delinquent_Balance) ?
                                Input.GetSafeUSCurrency(response.Output.Result.Delinquent_Balance) : decimal.Zero;
                            // Only a positive delinquent amount shows the past-due row. A missing
                            // value counts as zero, and zero or negative amounts hide the row and
                            // clear its text.
                            if (delinquentBalanceAmount > decimal.Zero)
                            {
                                PastDueDescription.Text = delinquentBalanceAmount.ToString("C2") + " due immediately";
                                ToggleDelinquentBalanceUIHidden(ViewStates.Visible);
                            }
                            else
                            {
                                PastDueDescription.Text = "";
                                ToggleDelinquentBalanceUIHidden(ViewStates.Gone);
                            }

                        });
                    }
                },
                (error) =>
                {
                    MainApplication.DisplayOKDialog("Payment Error", error, this);
                }).Wait();
            });
        }

        /// <summary>
        /// Sets the visibility of the whole past-due container to the state passed in.
        /// </summary>
        private void ToggleDelinquentBalanceUIHidden(ViewStates vs)
        {
            PastDueContainer.Visibility = vs;
        }

        /// <summary>
        /// Loads the saved payment methods and builds the spinner from them. When the response
        /// arrives, this also starts GetInProgressPayments, so pending payments load only after a
        /// non-null methods response.
        /// </summary>
        public void GetPaymentMethods()
        {
            Task.Factory.StartNew(() =>
            {
                MOPService.Payment_GetMOP_1(new ApiRequest<BaseRequestViewModel>()
                {
                    input =
                    {
                        AccountNumber = MainApplication.CurrentUserInfo.AccountNumber
                    }
                },
                (response) =>
                {
                    if (response != null)
                    {
                        // This assignment happens on the worker thread; the UI work that reads it
                        // is posted right after.
                        PaymentMethods = response.Output.Result;

                        RunOnUiThread(() =>
                        {
                            // If there are no payment methods, just show the message on the UI
                            if (PaymentMethods.RecordIdSequence == null) {
                                // A null list is replaced with an empty one. That makes the next
                                // block always run, and it handles the empty case the same way.
                                PaymentMethods.RecordIdSequence = new List<GetMOPResultRecord_1>();
                                PaymentMethodSpinner.Visibility = ViewStates.Gone;
                                BtnManageMOP.Text = "Add Payment Method";

                            }

                            if (PaymentMethods.RecordIdSequence != null) {
                                PaymentMethodSpinner.Visibility = (PaymentMethods.RecordIdSequence.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
                                BtnManageMOP.Text = (PaymentMethods.RecordIdSequence.Count == 0) ? "Add Payment Method" : "Manage Payment Methods";

                                // A placeholder record is put at index 0. The adapter is built
                                // from the same list, so a spinner position equals the list index
                                // used in PaymentMethodSpinner_ItemSelected.
                                List<GetMOPResultRecord_1> methods = new List<GetMOPResultRecord_1>();
                                methods.Add(new GetMOPResultRecord_1() { NICKNAME = "Select a payment method" });
                                PaymentMethods.RecordIdSequence.ForEach(x =>
                                {
                                    // Records are changed in place: a blank nickname becomes
                                    // "Account", and then the method number with every "X" removed
                                    // is appended. For example, a blank nickname with "XXXX1234"
                                    // becomes "Account ending in 1234".
                                    x.NICKNAME = (!string.IsNullOrWhiteSpace(x.NICKNAME)) ? x.NICKNAME : "Account";
                                    x.NICKNAME = x.NICKNAME + " ending in " + x.MOPNUMBER.Replace("X", "");
                                });
                                
                                methods.AddRange(PaymentMethods.RecordIdSequence);
                                PaymentMethods.RecordIdSequence = methods;
                                // A count of one means only the placeholder is present, so its
                                // label is changed to a "no methods" message.
                                if (PaymentMethods.RecordIdSequence.Count() == 1) { PaymentMethods.RecordIdSequence[0].NICKNAME = "No payment methods on file."; }

                                var paymentMethodAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.SpinnerItem, PaymentMethods.RecordIdSequence.Select(x => x.NICKNAME).ToArray());

                                paymentMethodAdapter.SetDropDownViewResource(Resource.Layout.SpinnerItemDropdown);
                                PaymentMethodSpinner.Adapter = paymentMethodAdapter;
                                // The handler is attached after the adapter is set and is attached
                                // again on each reload.
                                PaymentMethodSpinner.ItemSelected += PaymentMethodSpinner_ItemSelected;
                            }

                            GetInProgressPayments();

                        });
                    }

                }, 
                (e) =>
                {
                    MainApplication.DisplayOKDialog("Payment Error", e, this);
                }).Wait();
            });
        }

        /// <summary>
        /// Loads the total of pending payments and shows or hides that row. It reads nothing from
        /// BillingInfo for the display. BillingInfo starts as an empty instance, so any read before
        /// billing data arrives sees default values.
        /// </summary>
        protected void GetInProgressPayments()
        {
            Task.Factory.StartNew(() =>
            {
                PaymentService.Payment_GetPaymentInfo_2(new ApiRequest<BaseRequestViewModel>()
                {
                    input =
                    {
                        AccountNumber = MainApplication.CurrentUserInfo.AccountNumber
                    }
                },
                (response) =>
                {
                    if (response != null)
                    {
                        RunOnUiThread(() =>
                        {
                            decimal currentBalance = Input.GetSafeUSCurrency(BillingInfo.Calculated_Balance);
                            decimal totalPendingPayments = Input.GetSafeUSCurrency(response.Output.Result.TotalPendingPayments);
                            // A zero total, which includes a value that could not be read, hides
                            // the pending row. Any other total is shown formatted as currency.
                            if (totalPendingPayments == decimal.Zero)
                            {
                                PendingPaymentContainer.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                PendingPaymentContainer.Visibility = ViewStates.Visible;
                                PendingPaymentDescription.Text = Input.GetSafeUSCurrency(totalPendingPayments).ToString("C2");
                            }

                        });
                    }

                },
                (error) =>
                {
                    MainApplication.DisplayOKDialog("Payment Error", error, this);
                }).Wait();
            });
        }
        #endregion

        #region Button Click Methods

        /// <summary>
        /// Reads the date and amount from the text fields, validates them and moves on to the
        /// review screen.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            SelectedDate = Date.GetDateTime(PaymentDate.Text);
            SelectedAmount = Input.GetSafeUSCurrency(PaymentAmount.Text);
            decimal currentBalance = Input.GetSafeUSCurrency(BillingInfo.Calculated_Balance);

            string errorMessage = "";
            // The method check fails on null or on an empty ID. The amount check comes after it
            // and overwrites the message, so with no method and an amount of 1.50 the user sees
            // only the amount error. An amount of exactly 2.00 passes.
            if(SelectedMethod == null || SelectedMethod != null && SelectedMethod.ID == "") { errorMessage = "Please select a payment method."; }
            if (SelectedAmount < 2) { errorMessage = "Payment must be greater than $2.00."; }

            if (errorMessage.Length == 0)
            {
                var intent = new Intent(this, typeof(PaymentReviewActivity));
                // ClearTop brings an existing instance of the target screen to the front and
                // closes any screens above it in the task.
                intent.AddFlags(ActivityFlags.ClearTop);

                // The selection is passed on through shared application state, not intent extras.
                // It is written before StartActivity so the values are already set when the review
                // screen starts.
                MainApplication.Shared.Activity_PaymentEntry_SelectedAmount = SelectedAmount;
                MainApplication.Shared.Activity_PaymentEntry_SelectedDate = SelectedDate;
                MainApplication.Shared.Activity_PaymentEntry_SelectedMethod = SelectedMethod;

                StartActivity(intent);
            }
            else
            {
                MainApplication.DisplayOKDialog("Payment Error", errorMessage, this, null, null, false, true, "OK", "Cancel");
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Finish is called only from the callback given to the dialog, so the screen closes
            // only when that callback runs.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () =>
            {
                Finish();
            }, null, true, true, "OK", "Cancel");
        }
        private void BtnSetupAutoPay_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ManageAutoPayActivity));
            intent.AddFlags(ActivityFlags.ClearTop);

            StartActivity(intent);
        }
        private void BtnManageMOP_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ManageMOPActivity));
            intent.AddFlags(ActivityFlags.ClearTop);

            StartActivity(intent);
        }
        #endregion

        #region Text Input Methods
        /// <summary>
        /// When the amount field loses focus, the soft keyboard is hidden. The input service is
        /// taken from MainApplication.CurrentActivity, not from this activity.
        /// </summary>
        private void PaymentAmount_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                var imm = MainApplication.CurrentActivity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                if (imm != null) { imm.HideSoftInputFromWindow(PaymentAmount.WindowToken, 0); }
            }
        }
        private void PaymentAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            string newText = e.Text.ToString();

            // If more than one decimal point is present, cut the text at the last one and reformat it
            int numDecimals = newText.Count(x => x == '.');
            int periodPosition = newText.LastIndexOf('.');
            if (numDecimals > 1 && periodPosition >= 0) {
                PaymentAmount.Text = Input.GetSafeUSCurrency(newText.Substring(0, periodPosition)).ToString("C2").Replace("$", "");
                PaymentAmount.SetSelection(PaymentAmount.Text.Length);
            }
        }

        /// <summary>
        /// Because of the placeholder at index 0, position 0 selects the placeholder record itself,
        /// which BtnNext_Click then checks.
        /// </summary>
        private void PaymentMethodSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
            SelectedMethod = PaymentMethods.RecordIdSequence[e.Position];
        }


        /// <summary>
        /// These defaults hold the current time until the billing callback sets today's date and
        /// the schedule limit.
        /// </summary>
        private DateTime? MinPaymentDate { get; set; } = DateTime.Now;
        private DateTime? MaxPaymentDate { get; set; } = DateTime.Now;
        /// <summary>
        /// BillingInfo and PaymentMethods start as empty instances so code that reads them before
        /// the first response does not hit null.
        /// </summary>
        private GetBillingInfoResult_1 BillingInfo { get; set; } = new GetBillingInfoResult_1();
        private GetMOPResult_1 PaymentMethods { get; set; } = new GetMOPResult_1();

        #endregion

        #region Data Entry Methods
        private void PaymentDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetPaymentDatePicker();
        }

        /// <summary>
        /// Builds new click and focus listeners from the current text, or from now when the text is
        /// blank. Each listener keeps its own copy of the default, min and max dates, so this must
        /// run again whenever any of them changes.
        /// </summary>
        void SetPaymentDatePicker()
        {
            string paymentDateText = PaymentDate.Text;
            DateTime defaultDate = DateTime.Now;
            if (!string.IsNullOrWhiteSpace(paymentDateText))
            {
                defaultDate = Date.GetDateTime(paymentDateText);
            }
            else
            {
                // Writing this text fires PaymentDate_TextChanged, which calls this method again.
                // The second call takes the non-empty branch.
                PaymentDate.Text = DateTime.Now.ToString("MM/dd/yyyy");
            }

            PaymentDate.SetOnClickListener(new PaymentDateClickListener(defaultDate, MinPaymentDate, MaxPaymentDate, SupportFragmentManager, PaymentDate));
            PaymentDate.OnFocusChangeListener = new PaymentDateFocusChangeListener(defaultDate, MinPaymentDate, MaxPaymentDate, SupportFragmentManager, PaymentDate);
        }

        /// <summary>
        /// Opens the date picker on a click, limited to the min and max dates captured when this
        /// listener was built. The chosen date is written back as MM/dd/yyyy.
        /// </summary>
        public class PaymentDateClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private DateTime? DefaultDate { get; set; }
            private DateTime? MinDate { get; set; }
            private DateTime? MaxDate { get; set; }
            private AndroidX.Fragment.App.FragmentManager Manager { get; set; }
            private EditText PaymentDate { get; set; }

            public PaymentDateClickListener(DateTime? defaultDate, DateTime? minDate, DateTime? maxDate, AndroidX.Fragment.App.FragmentManager manager, EditText input)
            {
                DefaultDate = defaultDate;
                MinDate = minDate;
                MaxDate = maxDate;
                Manager = manager;
                PaymentDate = input;
            }

            public void OnClick(View v)
            {
                DatePickerFragment.NewInstance(
                    DefaultDate,
                    MinDate,
                    MaxDate,
                    time =>
                    {
                        // Setting the text fires TextChanged, which replaces this listener with
                        // one whose default date is the chosen date.
                        PaymentDate.Text = time.ToString("MM/dd/yyyy");
                    }
                ).Show(Manager, DatePickerFragment.TAG);
            }
        }

        /// <summary>
        /// Opens the same bounded picker when the field gains focus, so the picker also appears
        /// when focus arrives before any click. Losing focus does nothing.
        /// </summary>
        public class PaymentDateFocusChangeListener : Java.Lang.Object, View.IOnFocusChangeListener
        {
            private DateTime? DefaultDate { get; set; }
            private DateTime? MinDate { get; set; }
            private DateTime? MaxDate { get; set; }
            private AndroidX.Fragment.App.FragmentManager Manager { get; set; }
            private EditText PaymentDate { get; set; }

            public PaymentDateFocusChangeListener(DateTime? defaultDate, DateTime? minDate, DateTime? maxDate, AndroidX.Fragment.App.FragmentManager manager, EditText input)
            {
                DefaultDate = defaultDate;
                MinDate = minDate;
                MaxDate = maxDate;
                Manager = manager;
                PaymentDate = input;
            }

            public void OnFocusChange(View v, bool hasFocus)
            {
                if (hasFocus)
                {
                    DatePickerFragment.NewInstance(
                        DefaultDate,
                        MinDate,
                        MaxDate,
                        time =>
                        {
                            // As with the click listener, writing the date rebuilds both listeners
                            // through TextChanged.
                            PaymentDate.Text = time.ToString("MM/dd/yyyy");
                        }
                    ).Show(Manager, DatePickerFragment.TAG);
                }
            }
        }

        #endregion
    }
}
