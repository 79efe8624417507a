/*
 * Collects a new payment method, either a credit card or a bank account for direct debit, and
 * submits it through MOPService. OnCreate binds the views, fills the spinners and hides both forms
 * until the payment method spinner picks one. That spinner's handler then shows the matching form
 * and re-anchors the action buttons under it. The other spinner handlers keep ExpMonth, ExpYear
 * and AccountType in step with the selections, and a card.io scan can fill in the card number and
 * expiry. The Add button sends whichever form is visible on a background task, and each service
 * callback returns to the UI thread to clear the form and report the outcome.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Card.IO;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "CreateMOP", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CreateMOPActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_addpayment;
        private string[] PaymentMethodOptions { get; set; }
        private string[] AccountTypeOptions { get; set; }
        /// <summary>
        /// ExpMonthSpinner's adapter is built from the same cCMonths array, so
        /// ExpMonthSpinner_ItemSelected can read the chosen text from here by position.
        /// </summary>
        private string[] ExpMonthOptions { get; set; }
        /// <summary>
        /// These year texts are the year spinner's items and are also searched in OnActivityResult
        /// to select a scanned card's year.
        /// </summary>
        private string[] ExpYearOptions { get; set; }
        private RelativeLayout CCView { get; set; }
        private RelativeLayout DDView { get; set; }
        private ConstraintLayout ActionView { get; set; }
        private Spinner PaymentMethodSpinner { get; set; }
        private EditText CreditCardNumber { get; set; }
        private Spinner ExpMonthSpinner { get; set; }
        private Spinner ExpYearSpinner { get; set; }
        private EditText AccountLabel { get; set; }
        private EditText RoutingNumber { get; set; }
        private EditText RoutingNumberConfirm { get; set; }
        private EditText AccountNumber { get; set; }
        private EditText AccountNumberConfirm { get; set; }
        private Spinner AccountTypeSpinner { get; set; }
        private ImageButton BtnCreditCardScan { get; set; }
        private Button BtnCancel { get; set; }
        private Button BtnBack { get; set; }
        private Button BtnAdd { get; set; }
        /// <summary>
        /// The generic message shown when the service returns no ReturnMessage, returns null, or
        /// reports an error.
        /// </summary>
        private string APIErrorMsg { get; set; } = "Please check that all fields are complete and valid.";

        /// <summary>
        /// These are the codes sent on submit: AccountType becomes "C" or "S" from the account type
        /// spinner, and ExpMonth and ExpYear are joined into the card expiration date. Each stays
        /// empty until its spinner reports a selection.
        /// </summary>
        public string AccountType { get; set; } = "";
        public string ExpMonth { get; set; } = "";
        public string ExpYear { get; set; } = "";

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Wipes any typed card and bank numbers from the views when the activity is destroyed.
            ClearCC();
            ClearDD();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Add Payment Method");

            PaymentMethodOptions = Resources.GetStringArray(Resource.Array.paymentMethods);
            AccountTypeOptions = Resources.GetStringArray(Resource.Array.accountTypes);
            ExpMonthOptions = Resources.GetStringArray(Resource.Array.cCMonths);
            // Only the Value of each entry from Date.GetTwoDigitYears is kept. These texts become
            // the spinner items and are later parsed back into a year.
            ExpYearOptions = Date.GetTwoDigitYears(10).Select(x => x.Value).ToArray();

            PaymentMethodSpinner = FindViewById<Spinner>(Resource.Id.PaymentMethodSpinner);
            CreditCardNumber = FindViewById<EditText>(Resource.Id.CreditCardNumber);
            ExpMonthSpinner = FindViewById<Spinner>(Resource.Id.ExpMonthSpinner);
            ExpYearSpinner = FindViewById<Spinner>(Resource.Id.ExpYearSpinner);
            AccountLabel = FindViewById<EditText>(Resource.Id.AccountLabel);
            RoutingNumber = FindViewById<EditText>(Resource.Id.RoutingNumber);
            RoutingNumberConfirm = FindViewById<EditText>(Resource.Id.RoutingNumberConfirm);
            AccountNumber = FindViewById<EditText>(Resource.Id.AccountNumber);
            AccountNumberConfirm = FindViewById<EditText>(Resource.Id.AccountNumberConfirm);
            AccountTypeSpinner = FindViewById<Spinner>(Resource.Id.AccountTypeSpinner);

            BtnCreditCardScan = FindViewById<ImageButton>(Resource.Id.BtnCreditCardScan);
            BtnCreditCardScan.Click += BtnCreditCardScan_Click;
            BtnCancel = FindViewById<Button>(Resource.Id.BtnCancel);
            BtnCancel.Click += BtnCancel_Click;
            BtnAdd = FindViewById<Button>(Resource.Id.BtnAdd);
            BtnAdd.Click += BtnAdd_Click;

            CCView = FindViewById<RelativeLayout>(Resource.Id.CCView);
            // Both forms and the action buttons start hidden. PaymentMethodSpinner_ItemSelected
            // reveals them once a method is chosen.
            CCView.Visibility = ViewStates.Gone;
            DDView = FindViewById<RelativeLayout>(Resource.Id.DDView);
            DDView.Visibility = ViewStates.Gone;
            ActionView = FindViewById<ConstraintLayout>(Resource.Id.ActionView);
            ActionView.Visibility = ViewStates.Gone;

            //Attach Spinner adapters
            var paymentMethodAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.spinner_item_layout, PaymentMethodOptions);
            paymentMethodAdapter.SetDropDownViewResource(Resource.Layout.spinner_custom_layout);

            PaymentMethodSpinner.Adapter = paymentMethodAdapter;
            PaymentMethodSpinner.ItemSelected += PaymentMethodSpinner_ItemSelected;

            // Built straight from the cCMonths resource, the same array held in ExpMonthOptions,
            // so their positions line up.
            var expMonthAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.cCMonths, Resource.Layout.spinner_item_layout);
            expMonthAdapter.SetDropDownViewResource(Resource.Layout.spinner_custom_layout);

            ExpMonthSpinner.Adapter = expMonthAdapter;
            ExpMonthSpinner.ItemSelected += ExpMonthSpinner_ItemSelected;
            // Preselects the current month by zero-based index. For example, in March Month is 3,
            // so index 2 is chosen.
            ExpMonthSpinner.SetSelection(DateTime.Now.Month - 1);

            var expYearAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item_layout, ExpYearOptions);
            expYearAdapter.SetDropDownViewResource(Resource.Layout.spinner_custom_layout);

            ExpYearSpinner.Adapter = expYearAdapter;
            ExpYearSpinner.ItemSelected += ExpYearSpinner_ItemSelected;

            var accountTypeAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.spinner_item_layout, AccountTypeOptions);
            accountTypeAdapter.SetDropDownViewResource(Resource.Layout.spinner_custom_layout);

            AccountTypeSpinner.Adapter = accountTypeAdapter;
            AccountTypeSpinner.ItemSelected += AccountTypeSpinner_ItemSelected;
        }

        //Helper Methods

        private void BtnCreditCardScan_Click(object sender, System.EventArgs e)
        {
            // Opens the card.io scanner asking for the expiry but not the CVV, with its logo and
            // card images turned off. The result comes back through OnActivityResult under request
            // code 101.
            Intent scanIntent = new Intent(this, typeof(CardIOActivity));

            // customize these values to suit your needs.
            scanIntent.PutExtra(CardIOActivity.ExtraRequireExpiry, true);
            scanIntent.PutExtra(CardIOActivity.ExtraScanExpiry, true);
            scanIntent.PutExtra(CardIOActivity.ExtraRequireCvv, false);

            scanIntent.PutExtra(CardIOActivity.ExtraKeepApplicationTheme, true);
            scanIntent.PutExtra("io.card.payment.intentSenderIsPayPal", false);

            // hides the card.io logo
            scanIntent.PutExtra(CardIOActivity.ExtraUseCardioLogo, false);
            scanIntent.PutExtra(CardIOActivity.ExtraCapturedCardImage, false);
            scanIntent.PutExtra(CardIOActivity.ExtraReturnCardImage, false);
            scanIntent.PutExtra("io.card.payment.hideLogo", true);

            // OnActivityResult fills the form only for this request code and only when the scan
            // result is present, so a cancelled scan changes nothing.
            StartActivityForResult(scanIntent, 101);
        }

        //Retrieve data from previous activity
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == 101 && data != null && data.HasExtra(CardIOActivity.ExtraScanResult))
            {
                var result = data.GetParcelableExtra(CardIOActivity.ExtraScanResult).JavaCast<CreditCard>();

                // The scanned year is matched against the spinner texts as plain decimal text. For
                // example, year 2027 matches only an entry that reads exactly "2027"; with no
                // match the year selection stays as it was.
                var expYearIndex = ExpYearOptions.ToList().IndexOf(result.ExpiryYear.ToString());

                CreditCardNumber.Text = result.CardNumber;
                // Months 1 to 12 map to indexes 0 to 11, the same offset OnCreate uses for the
                // current month.
                ExpMonthSpinner.SetSelection(result.ExpiryMonth - 1);
                if (expYearIndex > -1)
                    ExpYearSpinner.SetSelection(expYearIndex);
            }
        }

        /// <summary>
        /// Resets only the card number; the expiry spinners keep their positions.
        /// </summary>
        public void ClearCC()
        {
            CreditCardNumber.Text = "";
        }

        /// <summary>
        /// AccountType is reset here directly, because the spinner handler only ever sets it to "C"
        /// or "S".
        /// </summary>
        public void ClearDD()
        {
            AccountLabel.Text = "";
            RoutingNumber.Text = "";
            RoutingNumberConfirm.Text = "";
            AccountNumber.Text = "";
            AccountNumberConfirm.Text = "";
            AccountType = "";
            AccountTypeSpinner.SetSelection(0);
        }

        private void ShowSuccess()
        {
            // Both actions finish the activity. With no cancel button and outside taps disabled,
            // closing the dialog ends this screen either way.
            MainApplication.DisplayOKDialog("Success!", "Payment method added.", this,
                okAction: () =>
                {
                    this.Finish();
                },
                cancelAction: () =>
                {
                    this.Finish();
                },
                showCancel: false,
                cancelOnOutside: false);
        }

        private void CreateCC()
        {
            // Fields are read on the UI thread before the background task starts. If no user info
            // is loaded, an empty account number is sent.
            var request = new ApiRequest<CreateCCMopRequest_2>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo?.AccountNumber ?? "";
            request.input.CreditCardNumber = CreditCardNumber.Text.Trim();
            // The month text followed by the two-digit year. For example, a month entry "07" with
            // year "27" gives "0727".
            request.input.ExpirationDate = ExpMonth + ExpYear;
            request.input.Save = "Y";
            request.input.CreateRecur = "N";

            // The service call runs off the UI thread, and Wait keeps this task alive until the
            // call completes. Each callback hops back with RunOnUiThread before touching views or
            // dialogs.
            Task.Factory.StartNew(() =>
            {
                MOPService.CreateCCMop_2(request, (response) =>
                {
                    // Drops the captured request once a response arrives.
                    request = null;

                    this.RunOnUiThread(() =>
                    {
                        if (response != null)
                        {
                            // Success only when ReturnStatus is "true" in any letter case. Any
                            // other status falls through to the server's message, or to
                            // APIErrorMsg when that message is empty.
                            if (response.Output.Result.ReturnStatus.Equals("true", StringComparison.OrdinalIgnoreCase))
                            {
                                MainApplication.mFirebaseAnaltics.LogEvent("add_payment_info", new Bundle());

                                // The number is cleared before the success dialog, so it is gone
                                // even before the activity finishes.
                                ClearCC();
                                ShowSuccess();
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(response.Output.Result.ReturnMessage))
                                {
                                    MainApplication.DisplayOKDialog("Save Error", response.Output.Result.ReturnMessage, this);
                                }
                                else
                                {
                                    MainApplication.DisplayOKDialog("Save Error", APIErrorMsg, this);
                                }
                            }
                        }
                        else
                        {
                            MainApplication.DisplayOKDialog("Save Error", APIErrorMsg, this);
                        }
                    });
                }, (error) =>
                {
                    this.RunOnUiThread(() =>
                    {
                        MainApplication.DisplayOKDialog("Save Error", APIErrorMsg, this);
                    });
                }).Wait();
            });
        }

        private void CreateDD()
        {
            var request = new ApiRequest<CreateDDMopRequest_2>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo?.AccountNumber ?? "";
            // Only the first account and routing number fields are sent, once each matches its
            // confirm field.
            if (AccountNumber.Text.Trim() != AccountNumberConfirm.Text.Trim() || RoutingNumber.Text.Trim() != RoutingNumberConfirm.Text.Trim())
            {
                // The check runs before any request goes out, so a mismatch costs no network call.
                // Values are compared after trimming, so "123 " equals "123".
                MainApplication.DisplayOKDialog("Save Error", "Account or routing number entered does not match. Please re-type it.", this);
                return;
            }
            request.input.BankAccountNumber = AccountNumber.Text.Trim();
            // May still be empty if neither a checking nor a saving entry has been selected.
            request.input.BankAccountType = AccountType;
            request.input.BankRoutingNumber = RoutingNumber.Text.Trim();
            request.input.Save = "Y";
            request.input.CreateRecur = "N";
            // The nickname is sent untrimmed, unlike the account and routing numbers.
            request.input.Nickname = AccountLabel.Text;

            // Same threading and result handling as CreateCC, but on success the bank fields are
            // cleared instead of the card number.
            Task.Factory.StartNew(() =>
            {
                MOPService.CreateDDMop_2(request, (response) =>
                {
                    request = null;

                    this.RunOnUiThread(() =>
                    {
                        if (response != null)
                        {
                            if (response.Output.Result.ReturnStatus.Equals("true", StringComparison.OrdinalIgnoreCase))
                            {
                                MainApplication.mFirebaseAnaltics.LogEvent("add_payment_info", new Bundle());

                                ClearDD();
                                ShowSuccess();
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(response.Output.Result.ReturnMessage))
                                {
                                    MainApplication.DisplayOKDialog("Save Error", response.Output.Result.ReturnMessage, this);
                                }
                                else
                                {
                                    MainApplication.DisplayOKDialog("Save Error", APIErrorMsg, this);
                                }
                            }
                        }
                        else
                        {
                            MainApplication.DisplayOKDialog("Save Error", APIErrorMsg, this);
                        }
                    });
                }, (error) =>
                {
                    this.RunOnUiThread(() =>
                    {
                        MainApplication.DisplayOKDialog("Save Error", APIErrorMsg, this);
                    });
                }).Wait();
            });
        }

        //Events

        private void PaymentMethodSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Positions follow the paymentMethods array: 1 shows the bank form, 2 the card form,
            // and any other position hides everything, including the Add button.
            int position = e.Position;

            //If bank account
            if (position == 1)
            {
                CCView.Visibility = ViewStates.Gone;
                DDView.Visibility = ViewStates.Visible;
                ActionView.Visibility = ViewStates.Visible;
                // ActionView sits in a RelativeLayout. Its old Below anchor is removed before the
                // new one is added, so the buttons follow whichever form is visible.
                var parms = (RelativeLayout.LayoutParams)ActionView.LayoutParameters;
                parms.RemoveRule(LayoutRules.Below);
                parms.AddRule(LayoutRules.Below, Resource.Id.DDView);
            }
            //If credit card
            else if (position == 2)
            {
                CCView.Visibility = ViewStates.Visible;
                DDView.Visibility = ViewStates.Gone;
                ActionView.Visibility = ViewStates.Visible;
                var parms = (RelativeLayout.LayoutParams)ActionView.LayoutParameters;
                parms.RemoveRule(LayoutRules.Below);
                parms.AddRule(LayoutRules.Below, Resource.Id.CCView);
            }
            //If payment method type is not selected.
            else
            {
                CCView.Visibility = ViewStates.Gone;
                DDView.Visibility = ViewStates.Gone;
                // With ActionView hidden the Add button can't be pressed, and BtnAdd_Click would
                // send nothing anyway since neither form is visible.
                ActionView.Visibility = ViewStates.Gone;
            }
        }

        private void ExpMonthSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            ExpMonth = ExpMonthOptions[e.Position];
        }

        private void ExpYearSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The year text is parsed to an integer and formatted as "yy", so both "27" and "2027"
            // give "27".
            var selectedYear = new DateTime(Input.GetSafeInteger(ExpYearOptions[e.Position]), 1, 1);

            ExpYear = selectedYear.ToString("yy");
        }

        private void AccountTypeSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Compared in lower case, so "Checking" or "CHECKING" maps to "C". An entry that
            // matches neither word leaves AccountType unchanged.
            var selectedAccountType = AccountTypeOptions[e.Position].ToLower();

            if (selectedAccountType == "checking")
                AccountType = "C";
            else if (selectedAccountType == "saving")
                AccountType = "S";
        }

        //Control Events

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only OK acts. It returns to DashboardActivity with ClearTop and SingleTop, so an
            // existing dashboard in the task is reused and the activities above it, this one
            // included, are removed.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this,
                okAction: () =>
                {
                    Intent intent = new Intent(this, typeof(DashboardActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.NewTask);
                    intent.AddFlags(ActivityFlags.SingleTop);
                    StartActivity(intent);
                },
                cancelAction: null,
                showCancel: true,
                cancelOnOutside: false);
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The visible form decides which request is sent; when neither form is visible nothing
            // happens.
            if (CCView.Visibility == ViewStates.Visible)
            {
                CreateCC();
            }
            else if (DDView.Visibility == ViewStates.Visible)
            {
                CreateDD();
            }
        }
    }
}
