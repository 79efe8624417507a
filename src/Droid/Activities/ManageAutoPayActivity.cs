/*
 * Lets the user enroll in, change or cancel AutoPay for the current account, choosing among the
 * account's payment methods in a spinner. Loading runs as a chain: GetPaymentMethods fills the
 * spinner and then, on the UI thread, starts GetBillingInfo. On success GetBillingInfo starts
 * GetPaymentInfo, which selects the enrolled method and calls ToggleViews. Each service call runs
 * on a background task, and its result is kept in the PaymentMethods, BillingInfo or PaymentInfo
 * property for later steps and for ToggleViews. A successful enroll or cancel reruns the chain,
 * and picking a spinner item sets SelectedMethod and redraws through ToggleViews.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "ManageAutoPayActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ManageAutoPayActivity : BaseActivity
    {
        /// <summary>
        /// Starts as an empty result and is replaced by the service output. After loading,
        /// RecordIdSequence holds a placeholder record at index 0 followed by the filtered methods,
        /// so list positions match spinner positions one to one.
        /// </summary>
        private GetMOPResult_1 PaymentMethods { get; set; } = new GetMOPResult_1();
        /// <summary>
        /// Its AutoPay_MOP and AutoPay_MOPSeq fields identify the enrolled method. ToggleViews
        /// treats an empty AutoPay_MOP as not enrolled.
        /// </summary>
        private GetBillingInfoResult_1 BillingInfo { get; set; } = new GetBillingInfoResult_1();
        /// <summary>
        /// Supplies TotalPendingPayments, which ToggleViews subtracts from the current balance.
        /// </summary>
        private GetPaymentInfoResult_2 PaymentInfo { get; set; } = new GetPaymentInfoResult_2();
        /// <summary>
        /// Set from the spinner. Enroll sends its MOP_RECUR and SEQ_RECUR, and the same two fields
        /// decide whether the enroll and cancel buttons appear.
        /// </summary>
        private GetMOPResultRecord_1 SelectedMethod { get; set; } = new GetMOPResultRecord_1();
        protected override int LayoutResource => Resource.Layout.activity_payment_manage_autopay;
        private RelativeLayout EnrolledLayout { get; set; }
        private RelativeLayout NotEnrolledLayout { get; set; }
        private RelativeLayout PayBalanceLayout { get; set; }
        private RelativeLayout SelectMethodLayout { get; set; }
        private ConstraintLayout ActionsLayout { get; set; }
        private Spinner SelectMethodSpinner { get; set; }
        private TextView SelectMethodLabel { get; set; }
        private TextView ActiveMethodLabel { get; set; }
        private TextView PayBalanceMessage { get; set; }
        private Button BtnMakePayment { get; set; }
        private Button BtnManageMethods { get; set; }
        private Button BtnCancel { get; set; }
        private Button BtnEnroll { get; set; }
        private ConstraintLayout BtnRemove { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Manage AutoPay");
            // InitView both binds the views and starts the asynchronous load, so the screen fills
            // in once the service chain completes.
            InitView();
        }

        /*<summary>
         * Initializes the views for the activity and loads the AutoPay data.
         * </summary>
        */
        public void InitView()
        {
            EnrolledLayout = FindViewById<RelativeLayout>(Resource.Id.manage_method_layout_enrolled);
            NotEnrolledLayout = FindViewById<RelativeLayout>(Resource.Id.manage_method_layout_notenrolled);
            PayBalanceLayout = FindViewById<RelativeLayout>(Resource.Id.manage_method_layout_paybalance);
            SelectMethodLayout = FindViewById<RelativeLayout>(Resource.Id.manage_method_layout_selectmethod);
            ActionsLayout = FindViewById<ConstraintLayout>(Resource.Id.manage_method_layout_actions);
            SelectMethodLabel = FindViewById<TextView>(Resource.Id.manage_method_payment_method_label);
            ActiveMethodLabel = FindViewById<TextView>(Resource.Id.manage_method_active_card_label);
            PayBalanceMessage = FindViewById<TextView>(Resource.Id.manage_method_pay_balance_label);

            SelectMethodSpinner = FindViewById<Spinner>(Resource.Id.manage_method_selectmethod_spinner);
            // Clear detaches every handler attached in InitView. The two lists must stay in step
            // so OnRestart does not attach a second copy of a handler.
            SelectMethodSpinner.ItemSelected += SelectMethodSpinner_ItemSelected;

            BtnMakePayment = FindViewById<Button>(Resource.Id.manage_method_makepayment_button);
            BtnMakePayment.Click += BtnMakePayment_Click;

            BtnManageMethods = FindViewById<Button>(Resource.Id.manage_method_managemethods_button);
            BtnManageMethods.Click += BtnManageMethods_Click;

            BtnCancel = FindViewById<Button>(Resource.Id.manage_method_cancel_button);
            BtnCancel.Click += BtnCancel_Click;

            BtnEnroll = FindViewById<Button>(Resource.Id.manage_method_enroll_button);
            BtnEnroll.Click += BtnEnroll_Click;

            BtnRemove = FindViewById<ConstraintLayout>(Resource.Id.manage_method_remove_button);
            BtnRemove.Click += BtnRemove_Click;

            // Started last so every view the load callbacks touch is already bound.
            LoadViewData();
        }

        /*<summary>
         * On restart function to reload the views and the payment method data
         * </summary>
        */
        protected override void OnRestart()
        {
            base.OnRestart();

            // Detaching first means InitView's resubscription leaves one handler per event. The
            // reload also picks up methods or payments changed on the screens this one opens.
            Clear();
            InitView();
        }

        private void LoadViewData()
        {
            // Enroll and CancelAutoPay call this after a successful request, so the whole chain
            // from payment methods through ToggleViews runs again.
            GetPaymentMethods();
        }

        /*<summary>
         * Removes the event handlers from the views
         * </summary>
        */
        public void Clear()
        {
            SelectMethodSpinner.ItemSelected -= SelectMethodSpinner_ItemSelected;
            BtnMakePayment.Click -= BtnMakePayment_Click;
            BtnManageMethods.Click -= BtnManageMethods_Click;
            BtnCancel.Click -= BtnCancel_Click;
            BtnEnroll.Click -= BtnEnroll_Click;
            BtnRemove.Click -= BtnRemove_Click;
        }

        /*<summary>
         * Retrieves all of the payment methods for the account and fills the method spinner
         * </summary>
        */
        protected void GetPaymentMethods()
        {
            // The service call and its Wait run on a background task so the UI thread is not
            // blocked. Views are touched only inside RunOnUiThread.
            Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;


                Services.MOPService.Payment_GetMOP_1(request, response =>
                {
                    if (response != null)
                    {
                        // A null response leaves the previous data in place, and the rest of the
                        // chain does not run for this load.
                        PaymentMethods = response.Output.Result;

                        RunOnUiThread(() =>
                        {
                            // A missing list becomes empty so the Count checks, the placeholder
                            // insert and later indexing by spinner position all work.
                            if (PaymentMethods.RecordIdSequence == null)
                            {
                                PaymentMethods.RecordIdSequence = new List<GetMOPResultRecord_1>();
                            }

                            if (PaymentMethods.RecordIdSequence != null)
                            {
                                // Keeps only records whose STATUS_RECUR equals "A", ignoring case;
                                // only these are offered in the spinner.
                                PaymentMethods.RecordIdSequence = PaymentMethods.RecordIdSequence.Where(x => x.STATUS_RECUR.Equals("A", StringComparison.CurrentCultureIgnoreCase)).ToList();

                                // With no qualifying methods the spinner is hidden, and the button
                                // invites adding a method instead of managing existing ones.
                                SelectMethodSpinner.Visibility = (PaymentMethods.RecordIdSequence.Count == 0 ? ViewStates.Gone : ViewStates.Visible);
                                BtnManageMethods.Text = (PaymentMethods.RecordIdSequence.Count == 0 ? "Add Payment Method" : "Manage Payment Methods");

                                // Index 0 is a placeholder with only a nickname set, so a fresh
                                // list starts with no real method chosen.
                                var source = new List<GetMOPResultRecord_1>
                                {
                                    new GetMOPResultRecord_1
                                    {
                                        NICKNAME = "Select a payment method"
                                    }
                                };

                                PaymentMethods.RecordIdSequence.ForEach(x =>
                                {
                                    x.NICKNAME = (!string.IsNullOrWhiteSpace(x.NICKNAME) ? x.NICKNAME : "Account");
                                    // Builds the display name: an empty nickname with MOPNUMBER
                                    // "XXXX1234" gives "Account ending in 1234". The record itself
                                    // is rewritten, so the same records feed both the spinner text
                                    // and later lookups.
                                    x.NICKNAME = $"{x.NICKNAME} ending in {x.MOPNUMBER.Replace("X", "")}";
                                });

                                source.AddRange(PaymentMethods.RecordIdSequence);
                                // The placeholder-first list replaces the stored one, so spinner
                                // position i and RecordIdSequence[i] refer to the same method.
                                PaymentMethods.RecordIdSequence = source;

                                var ds = new DefaultSpinnerAdapter(this, Resource.Layout.defaultspinner_item, PaymentMethods.RecordIdSequence.Select(x => x.NICKNAME).ToArray());
                                ds.SetDropDownViewResource(Resource.Layout.simple_spinner_default_item);
                                SelectMethodSpinner.Adapter = ds;

                                SelectMethodSpinner.ItemSelected += SelectMethodSpinner_ItemSelected;
                            }

                            // Billing info is requested only once the method list is ready,
                            // because GetPaymentInfo looks up the enrolled method in that list.
                            GetBillingInfo();
                        });
                    }
                }, e =>
                {
                    MainApplication.DisplayOKDialog("Error", e, this);
                }).Wait();
            });
        }

        /*<summary>
         * Sends a request to enroll the selected payment method in AutoPay and reloads the views
         * </summary>
        */
        protected void Enroll()
        {
            // Both recurring fields must be non-empty before confirmation is asked; otherwise the
            // user is told to pick a method.
            if (SelectedMethod.MOP_RECUR != "" && SelectedMethod.SEQ_RECUR != "")
            {
                MainApplication.DisplayOKDialog("Confirm", $"Are you sure you want to enroll using this payment method?", this, () =>
                {
                    Task.Factory.StartNew(() =>
                    {
                        // The request is built inside the confirmation callback, so it uses
                        // whichever method is selected when the user confirms.
                        var request = new ApiRequest<CreateRecurRequest_1>();
                        request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                        request.input.MOPCode = SelectedMethod.MOP_RECUR;
                        request.input.MOPSeq = SelectedMethod.SEQ_RECUR;

                        Services.PaymentService.Payment_CreateRecur_1(request, response =>
                        {
                            // A ReturnStatus of "false" shows the server message, or a default
                            // text when that message is empty. Any other status with a response
                            // counts as success.
                            if (response != null && response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase))
                            {
                                MainApplication.DisplayOKDialog("Enroll Error", (string.IsNullOrEmpty(response.Output.Result.ReturnMessage) ? "Error activating AutoPay" : response.Output.Result.ReturnMessage), this);
                            }
                            else if (response != null)
                            {
                                // Logs the enrollment, then reloads everything so the enrolled
                                // layout and active method appear.
                                MainApplication.mFirebaseAnaltics.LogEvent("autopay_enrollment", new Bundle());

                                LoadViewData();
                            }
                        }, error =>
                        {
                            MainApplication.DisplayOKDialog("Enroll Error", "Please try again later.", this);
                        }).Wait();
                    });
                });
            }
            else
            {
                MainApplication.DisplayOKDialog("Error", "You must select a payment method to enroll in AutoPay.", this);
            }
        }

        protected void GetBillingInfo()
        {
            Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                Services.BillingInfoService.Payment_GetBillingInfo_1(request, response =>
                {
                    // Only a status other than "false" stores the result and continues. Otherwise
                    // the chain stops here, and ToggleViews is not called for this load.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase))
                    {
                        BillingInfo = response.Output.Result;

                        // Payment info is fetched after billing info so that ToggleViews, at the
                        // end of GetPaymentInfo, sees both.
                        GetPaymentInfo();
                    }
                }, error =>
                {
                    MainApplication.DisplayOKDialog("Error", error, this);
                }).Wait();
            });
        }

        protected void GetPaymentInfo()
        {
            Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                Services.PaymentService.Payment_GetPaymentInfo_2(request, response =>
                {
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase))
                    {
                        PaymentInfo = response.Output.Result;

                        RunOnUiThread(() =>
                        {
                            // When the account has an AutoPay method, the spinner moves to the
                            // record with the same MOP_RECUR and SEQ_RECUR. Index i is also the
                            // spinner position because both come from the same list, and if
                            // nothing matches the selection is left as it was.
                            if (BillingInfo.AutoPay_MOPSeq != "" && BillingInfo.AutoPay_MOP != "")
                            {
                                for (var i = 0; i < PaymentMethods.RecordIdSequence.Count; i++)
                                {
                                    var method = PaymentMethods.RecordIdSequence[i];

                                    if ((BillingInfo.AutoPay_MOP == method.MOP_RECUR) && (BillingInfo.AutoPay_MOPSeq == method.SEQ_RECUR))
                                    {
                                        SelectMethodSpinner.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // With no AutoPay method, position 0 shows the placeholder.
                                SelectMethodSpinner.SetSelection(0);
                            }

                            // Called directly so the layout reflects the fresh billing and payment
                            // data.
                            ToggleViews();
                        });
                    }
                }, error =>
                {
                    MainApplication.DisplayOKDialog("Error", error, this);
                }).Wait();
            });
        }

        protected void CancelAutoPay()
        {
            // The request fields are read only after confirmation, from the billing info of the
            // latest load.
            MainApplication.DisplayOKDialog("Confirm", $"Are you sure you want to cancel Autopay?", this, () =>
            {
                var request = new ApiRequest<CancelRecurRequest_1>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                request.input.MOPCode = BillingInfo.AutoPay_MOP;
                request.input.MOPSeq = BillingInfo.AutoPay_MOPSeq;

                Task.Factory.StartNew(() =>
                {
                    Services.PaymentService.Payment_CancelRecur_1(request, response =>
                    {
                        // Anything but "false" counts as cancelled and triggers a full reload.
                        // That reload shows the not-enrolled layout once AutoPay_MOP comes back
                        // empty.
                        if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase))
                        {
                            LoadViewData();
                        }
                        else
                        {
                            MainApplication.DisplayOKDialog("Cancel Error", "Please try again later.", this);
                        }
                    }, error =>
                    {
                        MainApplication.DisplayOKDialog("Cancel Error", "Please try again later.", this);
                    }).Wait();
                });
            });
        }

        /// <summary>
        /// Chooses among three screen states from BillingInfo, PaymentInfo and SelectedMethod. It
        /// runs at the end of each load and on every spinner selection, so it first hides every
        /// section and then shows only those that apply.
        /// </summary>
        private void ToggleViews()
        {
            var delinquent = Input.GetSafeUSCurrency(BillingInfo.Delinquent_Balance);
            var oneToThirty = Input.GetSafeUSCurrency(BillingInfo.Balance_1to30_Amount);
            var current = Input.GetSafeUSCurrency(BillingInfo.Calculated_Balance);
            var pending = Input.GetSafeUSCurrency(PaymentInfo.TotalPendingPayments);

            // Balance still owed after pending payments. For example, a current balance of 120.00
            // with 20.00 pending leaves 100.00, while 150.00 pending leaves -30.00.
            var balancetopay = (current - pending);

            NotEnrolledLayout.Visibility = ViewStates.Gone;
            EnrolledLayout.Visibility = ViewStates.Gone;
            PayBalanceLayout.Visibility = ViewStates.Gone;
            SelectMethodLayout.Visibility = ViewStates.Gone;
            ActionsLayout.Visibility = ViewStates.Gone;

            // Used to re-anchor the method section below whichever state layout is showing.
            var paramsBtm = (RelativeLayout.LayoutParams)SelectMethodLayout.LayoutParameters;

            if (BillingInfo.AutoPay_MOP == "")
            {
                NotEnrolledLayout.Visibility = ViewStates.Visible;

                // Not enrolled with a positive balance: only the pay-balance prompt shows, and
                // method selection and actions stay hidden until nothing remains to pay.
                if (balancetopay > 0)
                {
                    PayBalanceLayout.Visibility = ViewStates.Visible;
                    // C2 formats with the current culture, e.g. 100 becomes "$100.00" in a US
                    // culture.
                    PayBalanceMessage.Text = $"You currently have a balance of {balancetopay.ToString("C2")}, please make a one-time payment for that balance to avoid 2 month billing cycle charges on your first AutoPay.";
                }
                else
                {
                    SelectMethodLayout.Visibility = ViewStates.Visible;
                    ActionsLayout.Visibility = ViewStates.Visible;

                    SelectMethodLabel.Text = "Select Payment Method";

                    BtnEnroll.Text = "ENROLL";
                    // Enroll and cancel stay hidden until a method with both recurring fields
                    // non-empty is chosen.
                    BtnEnroll.Visibility = (SelectedMethod.MOP_RECUR == "" || SelectedMethod.SEQ_RECUR == "") ? ViewStates.Gone : ViewStates.Visible;
                    BtnCancel.Visibility = (SelectedMethod.MOP_RECUR == "" || SelectedMethod.SEQ_RECUR == "") ? ViewStates.Gone : ViewStates.Visible;

                    // The old Below rule is removed before the new one is added, so the section
                    // anchors to only one layout.
                    paramsBtm.RemoveRule(LayoutRules.Below);
                    paramsBtm.AddRule(LayoutRules.Below, NotEnrolledLayout.Id);
                }
            }
            else
            {
                // Enrolled: the active label names the record matching the billing AutoPay fields.
                // If no record matches, the label keeps its previous text.
                if (PaymentMethods != null && PaymentMethods.RecordIdSequence != null)
                {
                    foreach (var m in PaymentMethods.RecordIdSequence)
                    {
                        if (BillingInfo.AutoPay_MOP == m.MOP_RECUR && BillingInfo.AutoPay_MOPSeq == m.SEQ_RECUR)
                        {
                            // ToUpper before Replace strips both "x" and "X", so "xxxx5678" shows
                            // as "5678".
                            ActiveMethodLabel.Text = $"Account ending in {m.MOPNUMBER.ToUpper().Replace("X", "")}";
                            break;
                        }
                    }
                }

                EnrolledLayout.Visibility = ViewStates.Visible;
                SelectMethodLayout.Visibility = ViewStates.Visible;
                ActionsLayout.Visibility = ViewStates.Visible;

                SelectMethodLabel.Text = "Change AutoPay Method";
                // While enrolled the buttons always show and Enroll reads UPDATE. The change goes
                // through the same Enroll request with the newly chosen method.
                BtnEnroll.Visibility = ViewStates.Visible;
                BtnCancel.Visibility = ViewStates.Visible;
                BtnEnroll.Text = "UPDATE";

                paramsBtm.RemoveRule(LayoutRules.Below);
                paramsBtm.AddRule(LayoutRules.Below, EnrolledLayout.Id);
            }
        }

        /*<summary>
         * Make a payment button that opens up the payment entry activity 
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnMakePayment_Click(object sender, EventArgs e)
        {
            var i = new Intent(this, typeof(PaymentEntryActivity));
            // SingleTop reuses the target activity if it is already on top instead of stacking
            // another copy.
            i.AddFlags(ActivityFlags.SingleTop);
            StartActivity(i);
        }

        /*<summary>
         * On click for payment method button that redirects to the manage payment methods activity to show all the methods
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnManageMethods_Click(object sender, EventArgs e)
        {
            var i = new Intent(this, typeof(ManageMOPActivity));
            i.AddFlags(ActivityFlags.SingleTop);
            StartActivity(i);
        }

        /*<summary>
         * On click for cancel button that returns to the dashboard after confirmation
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            MainApplication.DisplayOKDialog("Confirm", $"Are you sure you want to cancel?", this, () =>
            {
                var i = new Intent(this, typeof(DashboardActivity));
                // ClearTop with SingleTop returns to an existing dashboard instance and finishes
                // the activities above it in the task, including this one.
                i.AddFlags(ActivityFlags.ClearTop);
                i.AddFlags(ActivityFlags.SingleTop);
                i.AddFlags(ActivityFlags.NewTask);
                StartActivity(i);
            });
        }

        /*<summary>
         * Enroll button to allow the user to enroll into autopay for their account
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnEnroll_Click(object sender, EventArgs e)
        {
            Enroll();
        }

        /*<summary>
         * On click listener for the remove button to cancel autopay
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void BtnRemove_Click(object sender, EventArgs e)
        {
            CancelAutoPay();
        }

        /*<summary>
         * Item selected for the MOP spinner to assign the selected method data
         * </summary>
         * <param name="sender">Object type of else, which sent the request.</param>
         * <param name="e">The system event args for the view.</param>
        */
        private void SelectMethodSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position indexes RecordIdSequence directly because the adapter was built from
            // that list; position 0 yields the placeholder record.
            SelectedMethod = PaymentMethods.RecordIdSequence[e.Position];

            ToggleViews();
        }
    }
}
