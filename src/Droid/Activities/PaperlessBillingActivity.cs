/*
 * Lets the account holder see, join or leave paperless billing and manage the email addresses used
 * for it. Each start hides every control, sets PendingLoads to 3 and starts three background
 * loads: account info, pending emails and approved emails. Each load's callback calls UpdateUI,
 * which counts PendingLoads down and draws only once the count reaches zero. The draw rebuilds the
 * adapter's rows from ApprovedEmails and PendingEmails and shows controls according to
 * BillHandling and the shared PaperlessEnrolling flag. Button handlers send add, remove, enrol and
 * unenrol requests, update the local lists or BillHandling on success, and call UpdateUI again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Gms.Tasks;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;
using Firebase.Analytics;
using Java.Lang;
using Xamarin.Essentials;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "PaperlessBillingActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaperlessBillingActivity : BaseActivity
    {
        /// <summary>
        /// Example: GetData sets this to 3. The first two load callbacks lower it to 2 and then 1
        /// without drawing, and the third lowers it to 0 and draws.
        /// </summary>
        private int PendingLoads;

        /// <summary>
        /// Replaced only when the account info load succeeds. Otherwise UpdateUI reads BillHandling
        /// from this default record.
        /// </summary>
        private GetAccountInfoResult_1 AccountInfo { get; set; } = new GetAccountInfoResult_1();
        /// <summary>
        /// Filled on the UI thread by the load callbacks and read by UpdateUI there too. Each one
        /// is cleared before its load starts.
        /// </summary>
        private List<string> ApprovedEmails { get; set; } = new List<string>();
        /// <summary>
        /// Addresses added but not yet verified. The same UI-thread rule as ApprovedEmails applies,
        /// and UpdatePendingEmail also appends here after a successful add.
        /// </summary>
        private List<string> PendingEmails { get; set; } = new List<string>();


        private RecyclerView PaperRVEmails;
        private RecyclerView.LayoutManager PaperRVEmailsLayoutManager;
        private PaperlessEmailAdapter PaperRVEmailsAdapter;
        /// <summary>
        /// The rows the adapter shows. UpdateUI rebuilds this list in place with approved addresses
        /// first, so a row's position matches its index in ApprovedEmails.
        /// </summary>
        private List<PaperlessEmail> PaperlessEmails;


        protected override int LayoutResource
        {
            get { return Resource.Layout.activity_paperless_billing; }
        }

        private Button PaperBtnCancel { get; set; }
        private TextView PaperTxtSuccessBox { get; set; }
        private Button PaperBtnEnroll { get; set; }
        private TextView PaperTxtEnrollMsg { get; set; }
        private TextView PaperTxtEnrollMsgAddy { get; set; }
        private TextView PaperTxtEnrollMsgPhone { get; set; }
        private TextView PaperTxtWarning { get; set; }
        private TextView PaperTxtAddMsg { get; set; }
        private TextView PaperTxtYouAreEnrolled { get; set; }
        private TextView PaperTxtAddLbl { get; set; }
        private EditText PaperETAddEmail { get; set; }
        private Button PaperBtnAddEmail { get; set; }
        private TextView PaperTxtAddEmailWarning { get; set; }
        private TextView PaperBillNoticeMsg { get; set; }
        private View PaperRVEmailsTopBar { get; set; }
        private TextView PaperTxtTOS { get; set; }
        private Button PaperBtnTOSCancel { get; set; }
        private Button PaperBtnTOSEnroll { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Manage Paperless Billing");

            // The flag is kept on MainApplication.Shared rather than on this activity, so it is
            // reset here whenever the screen is created.
            MainApplication.Shared.PaperlessEnrolling = false;

            PaperBtnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            PaperTxtSuccessBox = FindViewById<TextView>(Resource.Id.txtNewEmailSuccessfulBox);
            PaperBtnEnroll = FindViewById<Button>(Resource.Id.btnEnroll);
            PaperTxtEnrollMsg = FindViewById<TextView>(Resource.Id.txtEnrollMsg);
            PaperTxtEnrollMsgAddy = FindViewById<TextView>(Resource.Id.txtEnrollMsgAddy);
            PaperTxtEnrollMsgPhone = FindViewById<TextView>(Resource.Id.txtEnrollMsgPhone);
            PaperTxtWarning = FindViewById<TextView>(Resource.Id.txtWarning);
            PaperTxtAddMsg = FindViewById<TextView>(Resource.Id.txtAddMsg);
            PaperTxtYouAreEnrolled = FindViewById<TextView>(Resource.Id.txtYouAreEnrolled);
            PaperTxtAddLbl = FindViewById<TextView>(Resource.Id.txtAddLbl);
            PaperETAddEmail = FindViewById<EditText>(Resource.Id.etAddEmail);
            PaperBtnAddEmail = FindViewById<Button>(Resource.Id.btnAddEmail);
            PaperTxtAddEmailWarning = FindViewById<TextView>(Resource.Id.txtAddEmailWarning);
            PaperBillNoticeMsg = FindViewById<TextView>(Resource.Id.txtBillNoticeMsg);

            PaperlessEmails = new List<PaperlessEmail>();

            PaperRVEmailsAdapter = new PaperlessEmailAdapter(PaperlessEmails);

            PaperRVEmailsTopBar = FindViewById<View>(Resource.Id.vwRVEmailsTopBar);

            PaperRVEmails = FindViewById<RecyclerView>(Resource.Id.rvEmail);
            PaperRVEmails.FocusableInTouchMode = false;
            PaperRVEmails.SetAdapter(PaperRVEmailsAdapter);

            PaperRVEmailsLayoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            PaperRVEmails.SetLayoutManager(PaperRVEmailsLayoutManager);

            // Row clicks go to the remove handler, which uses the clicked position as an index
            // into ApprovedEmails.
            PaperRVEmailsAdapter.ItemClick += PaperRVBtnRemove_Click;

            PaperTxtTOS = FindViewById<TextView>(Resource.Id.txtTOS);
            PaperBtnTOSCancel = FindViewById<Button>(Resource.Id.btnTOSCancel);
            PaperBtnTOSEnroll = FindViewById<Button>(Resource.Id.btnTOSEnroll);

            PaperBtnEnroll.Click += PaperBtnEnroll_Click;
            PaperBtnTOSCancel.Click += PaperBtnTOSCancel_Click;
            PaperBtnTOSEnroll.Click += PaperBtnTOSEnroll_Click;
            PaperBtnAddEmail.Click += PaperBtnAddEmail_Click;
            PaperBtnCancel.Click += PaperBtnCancel_Click;
        }
        protected override void OnStart()
        {
            base.OnStart();

            //Display and update any data that can change while bouncing between activities.
            GetData();
        }

        private void PaperBtnEnroll_Click(object sender, EventArgs args)
        {
            // Only switches the screen into enrolment mode, which shows the add-email controls. No
            // request is sent until the terms Enroll button is pressed.
            MainApplication.Shared.PaperlessEnrolling = true;

            // Also lowers PendingLoads. Once all loads have finished the count is already at zero
            // or below, so the screen redraws straight away.
            UpdateUI();
        }

        private void PaperBtnTOSCancel_Click(object sender, EventArgs args)
        {
            // On OK, leaves enrolment mode without calling the server. When BillHandling is not
            // "E", UpdateUI then shows the Enroll button again.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () =>
            {
                MainApplication.Shared.PaperlessEnrolling = false;
                UpdateUI();
            }, null, true);
        }

        private void PaperBtnTOSEnroll_Click(object sender, EventArgs args)
        {
            // Sends the enrol request. On success, BillHandling is set to "E" locally.
            UpdatePaperlessEnrollment(true);
        }

        private void PaperBtnAddEmail_Click(object sender, EventArgs args)
        {
            // The raw text is checked for null or empty, and then the trimmed text is validated.
            // Leading and trailing spaces are removed before both the check and the request.
            if (!string.IsNullOrEmpty(PaperETAddEmail.Text) && PaperETAddEmail.Text.Trim().IsValidEmail())
            {
                UpdatePendingEmail(PaperETAddEmail.Text.Trim(), 1); //Add email address for status 1 (Verify Pending).
            }
            else
            {
                // This warning stays up until the next draw. HideUI hides it, and UpdateUI never
                // shows it again.
                PaperTxtAddEmailWarning.Text = "Please enter a valid email address.";
                PaperTxtAddEmailWarning.Visibility = ViewStates.Visible;
            }
        }

        private void PaperBtnCancel_Click(object sender, EventArgs args)
        {
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () =>
            {
                // On OK, sends the unenrol request, which sets BillHandling to "1".
                UpdatePaperlessEnrollment(false);
            }, null, true);
        }

        private void PaperRVBtnRemove_Click(object sender, PaperlessEmailAdapterClickEventArgs args)
        {
            // At least one approved address must remain, so removal is refused when only one is
            // left. The clicked position is used directly as an index into ApprovedEmails, which
            // relies on UpdateUI placing approved rows before pending ones.
            if (ApprovedEmails.Count > 1)
                RemoveApprovedEmailAddress(ApprovedEmails[args.Position]);
            else
                MainApplication.DisplayOKDialog("Error", "You must have at least 1 verified email address.", this);
        }

        /// <summary>
        /// Every load callback and every action ends here. Only when PendingLoads reaches zero or
        /// below does it hide everything and then show the parts that fit the current state.
        /// </summary>
        protected void UpdateUI()
        {
            // Posted to the UI thread, so the count, the lists and the views are all changed on
            // one thread.
            RunOnUiThread(() =>
            {
                PendingLoads -= 1;

                if (PendingLoads <= 0)
                {
                    // Everything is hidden first, so each branch below only needs to show the
                    // controls that apply.
                    HideUI();

                    // Rebuilt from scratch on every draw. Rows from PendingEmails are marked with
                    // Pending = true.
                    PaperlessEmails.Clear();

                    foreach (string e in ApprovedEmails)
                        PaperlessEmails.Add(new PaperlessEmail { EmailAddress = e, Pending = false });

                    foreach (string e in PendingEmails)
                        PaperlessEmails.Add(new PaperlessEmail { EmailAddress = e, Pending = true });

                    PaperRVEmailsAdapter.NotifyDataSetChanged();

                    // "E" is the enrolled state: this branch shows the cancel button, the warning
                    // and the status text.
                    if (AccountInfo.BillHandling == "E")
                    {
                        PaperBtnCancel.Visibility = ViewStates.Visible;
                        PaperTxtWarning.Visibility = ViewStates.Visible;
                        PaperTxtYouAreEnrolled.Visibility = ViewStates.Visible;

                        if (PendingEmails.Count > 0)
                        {
                            PaperTxtSuccessBox.Visibility = ViewStates.Visible;
                        }

                        // Example: zero approved and two pending addresses shows the verify
                        // prompt. One approved address, with any number pending, shows the
                        // enrolled text.
                        if ((ApprovedEmails.Count == 0) && (PendingEmails.Count) > 0)
                        {
                            PaperTxtYouAreEnrolled.Text = "Please verify your pending email addresses.";
                        }
                        else
                        {
                            PaperTxtYouAreEnrolled.Text = "You are enrolled in Paperless Billing.";
                        }
                    }
                    else if (MainApplication.Shared.PaperlessEnrolling == true)
                    {
                        // While enrolling with only pending addresses and none approved, neither
                        // the warning nor the add message is shown.
                        if (ApprovedEmails.Count == 0 && PendingEmails.Count > 0)
                        {

                        }
                        else
                        {
                            PaperTxtWarning.Visibility = ViewStates.Visible;
                            PaperTxtAddMsg.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        // Neither enrolled nor enrolling, so the screen offers enrolment together
                        // with the billing address and phone messages.
                        PaperBtnEnroll.Visibility = ViewStates.Visible;

                        PaperTxtEnrollMsg.Visibility = ViewStates.Visible;
                        PaperTxtEnrollMsgAddy.Visibility = ViewStates.Visible;
                        PaperTxtEnrollMsgPhone.Visibility = ViewStates.Visible;
                    }

                    // The add-email controls appear when enrolled or enrolling. The list and its
                    // notice appear only when there is at least one address.
                    if ((AccountInfo.BillHandling == "E") || MainApplication.Shared.PaperlessEnrolling)
                    {
                        PaperTxtAddLbl.Visibility = ViewStates.Visible;
                        PaperETAddEmail.Visibility = ViewStates.Visible;
                        PaperBtnAddEmail.Visibility = ViewStates.Visible;

                        if (ApprovedEmails.Count > 0 || PendingEmails.Count > 0)
                        {
                            PaperBillNoticeMsg.Visibility = ViewStates.Visible;
                            PaperRVEmailsTopBar.Visibility = ViewStates.Visible;
                            PaperRVEmails.Visibility = ViewStates.Visible;
                        }
                    }

                    // The terms and the final Enroll and Cancel buttons appear only while
                    // enrolling, and only once at least one approved or pending address exists.
                    // This keeps the screen from offering enrolment with no address.
                    if (AccountInfo.BillHandling != "E" && MainApplication.Shared.PaperlessEnrolling)
                    {
                        if (ApprovedEmails.Count > 0 || PendingEmails.Count > 0)
                        {
                            PaperTxtTOS.Visibility = ViewStates.Visible;
                            PaperBtnTOSEnroll.Visibility = ViewStates.Visible;
                            PaperBtnTOSCancel.Visibility = ViewStates.Visible;
                        }
                    }
                }
            });
        }

        protected void HideUI()
        {
            PaperBtnCancel.Visibility = ViewStates.Gone;
            PaperTxtSuccessBox.Visibility = ViewStates.Gone;
            PaperBtnEnroll.Visibility = ViewStates.Gone;
            PaperTxtEnrollMsg.Visibility = ViewStates.Gone;
            PaperTxtEnrollMsgAddy.Visibility = ViewStates.Gone;
            PaperTxtEnrollMsgPhone.Visibility = ViewStates.Gone;
            PaperTxtWarning.Visibility = ViewStates.Gone;
            PaperTxtAddMsg.Visibility = ViewStates.Gone;
            PaperTxtYouAreEnrolled.Visibility = ViewStates.Gone;
            PaperTxtAddLbl.Visibility = ViewStates.Gone;
            PaperETAddEmail.Visibility = ViewStates.Gone;
            PaperBtnAddEmail.Visibility = ViewStates.Gone;
            PaperTxtAddEmailWarning.Visibility = ViewStates.Gone;
            PaperBillNoticeMsg.Visibility = ViewStates.Gone;
            PaperRVEmailsTopBar.Visibility = ViewStates.Gone;
            PaperRVEmails.Visibility = ViewStates.Gone;
            PaperTxtTOS.Visibility = ViewStates.Gone;
            PaperBtnTOSCancel.Visibility = ViewStates.Gone;
            PaperBtnTOSEnroll.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Order matters here. PendingLoads must be set to 3 before the three loads start, because
        /// each of their callbacks calls UpdateUI, and UpdateUI counts down from this value.
        /// </summary>
        protected void GetData()
        {
            // Hides everything, so no stale controls show while the three loads run.
            HideUI();

            PendingLoads = 3;

            // The three loads run at the same time on worker tasks, so their callbacks can arrive
            // in any order. Only the last callback to call UpdateUI draws the screen.
            GetAccountInfo();
            GetPendingEmails();
            GetApprovedEmails();
        }

        protected void GetPendingEmails()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                // Cleared on the UI thread before the request goes out, so a repeat load replaces
                // the list instead of adding to it.
                RunOnUiThread(() => PendingEmails.Clear());

                PaperlessService.Paperless_GetPendingPaperlessEmail_1(MainApplication.CurrentUserInfo.AccountNumber, response =>
                {
                    if (response != null && response.Data != null)
                    {
                        foreach (Paperless_GetPendingPaperlessEmail_Data_1 pendingEmail in response.Data)
                        {
                            // Only entries of this type are kept, and each entry's Id is used as
                            // the address.
                            if (pendingEmail.Type == "pendingPaperlessEmail")
                            {
                                // Each add is posted to the UI thread before this callback posts
                                // UpdateUI, so the draw sees every address.
                                RunOnUiThread(() => PendingEmails.Add(pendingEmail.Id));
                            }
                        }
                    }

                    // Called even when the response is null, so the count still goes down and the
                    // screen can still draw. The error callback calls it too, after showing the
                    // error.
                    UpdateUI();
                }, error =>
                {
                    // The error object is shown as text through ToString. UpdateUI still runs
                    // afterwards so the count goes down.
                    MainApplication.DisplayOKDialog("Error", error.ToString(), this);
                    UpdateUI();
                }).Wait();
            });
        }

        protected void GetApprovedEmails()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                RunOnUiThread(() => ApprovedEmails.Clear());

                AccountService.Account_GetEBill_EMailAddress_1(request, response =>
                {
                    // Only a status of "false", compared without regard to case, counts as
                    // failure. In that case the list stays empty.
                    if (response != null && response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase) == false)
                    {
                        foreach (GetEBillEmailAddressResultRecord_1 approvedEmail in response.Output.Result.RecordIdSequence)
                        {
                            // As with pending addresses, these posts land before UpdateUI's post,
                            // so the draw includes them.
                            RunOnUiThread(() => ApprovedEmails.Add(approvedEmail.EmailAddress));
                        }
                    }

                    UpdateUI();
                }, error =>
                {
                    MainApplication.DisplayOKDialog("Error", error, this);
                    UpdateUI();
                }).Wait();
            });
        }

        protected void GetAccountInfo()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<BaseRequestViewModel>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                AccountService.Account_GetAccountInfo_1(request, response =>
                {
                    RunOnUiThread(() =>
                    {
                        // Unlike the other two loads, this whole callback, including UpdateUI,
                        // runs in a single UI-thread post.
                        if (response != null && response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase) == false)
                        {
                            AccountInfo = response.Output.Result;

                            // The text is rebuilt from the fixed label plus each non-blank address
                            // field, so a reload does not repeat lines. For example, with
                            // BillAddress1 and BillAddress3 set and the others blank, the text has
                            // three lines: the label, then those two fields.
                            PaperTxtEnrollMsgAddy.Text = "Billing Address:";

                            if (!string.IsNullOrWhiteSpace(AccountInfo.BillAddress1))
                            {
                                PaperTxtEnrollMsgAddy.Text = PaperTxtEnrollMsgAddy.Text + "\n" + AccountInfo.BillAddress1;
                            }

                            if (!string.IsNullOrWhiteSpace(AccountInfo.BillAddress2))
                            {
                                PaperTxtEnrollMsgAddy.Text = PaperTxtEnrollMsgAddy.Text + "\n" + AccountInfo.BillAddress2;
                            }

                            if (!string.IsNullOrWhiteSpace(AccountInfo.BillAddress3))
                            {
                                PaperTxtEnrollMsgAddy.Text = PaperTxtEnrollMsgAddy.Text + "\n" + AccountInfo.BillAddress3;
                            }

                            if (!string.IsNullOrWhiteSpace(AccountInfo.BillAddress4))
                            {
                                PaperTxtEnrollMsgAddy.Text = PaperTxtEnrollMsgAddy.Text + "\n" + AccountInfo.BillAddress4;
                            }
                        }

                        // Called even when the response is null or refused, so PendingLoads still
                        // goes down.
                        UpdateUI();
                    });
                }, error =>
                {
                    MainApplication.DisplayOKDialog("Error", error, this);
                    UpdateUI();
                }).Wait();
            });
        }

        /// <summary>
        /// A status of 0 removes the address from ApprovedEmails after the call. Any other status
        /// adds it to PendingEmails and clears the input. The reply object is not read. On error,
        /// the message is shown in the add-email warning and the screen is not redrawn.
        /// </summary>
        protected void UpdatePendingEmail(string email, int status)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new Paperless_UpdatePendingPaperlessEmail_1();

                request.Data.Type = "pendingPaperlessEmail";
                request.Data.Attributes.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                request.Data.Attributes.Email = email;
                request.Data.Attributes.Status = status;

                PaperlessService.Paperless_UpdatePendingPaperlessEmail_1(request, r =>
                {
                    RunOnUiThread(() =>
                    {
                        if (status == 0)
                        {
                            ApprovedEmails.Remove(email);
                        }
                        else
                        {
                            PendingEmails.Add(email);
                            // The input is cleared only in the success callback, so a failed add
                            // leaves the typed address in place for editing.
                            PaperETAddEmail.Text = "";
                        }

                        UpdateUI();
                    });
                }, error =>
                {
                    RunOnUiThread(() =>
                    {
                        // Shown without calling UpdateUI, so the current layout stays and
                        // PendingLoads is not lowered.
                        this.PaperTxtAddEmailWarning.Text = error.ToString();
                        this.PaperTxtAddEmailWarning.Visibility = ViewStates.Visible;
                    });
                }).Wait();
            });
        }

        /// <summary>
        /// A true argument calls the paperless enrol service, and false sets BillHandling to "1"
        /// through the account service. Either success leaves enrolment mode and redraws. An error
        /// shows a dialog and leaves the screen as it was.
        /// </summary>
        protected void UpdatePaperlessEnrollment(bool enrolled)
        {

            if (enrolled)
            {
                //If we are to enroll then we are to use the Media Service API to enroll.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var request = new Paperless_Enroll_1();

                    request.Data.Attributes.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

                    PaperlessService.Paperless_Enroll_1(request, response =>
                    {
                        // The analytics event is logged only in the success callback.
                        MainApplication.mFirebaseAnaltics.LogEvent("paperless_billing_enrollment", new Bundle());

                        // enrolled is always true in this branch, so this sets "E". The server
                        // value is not loaded again.
                        AccountInfo.BillHandling = (enrolled ? "E" : "1");

                        MainApplication.Shared.PaperlessEnrolling = false;

                        UpdateUI();
                    }, error =>
                    {
                        MainApplication.DisplayOKDialog("Error", error.ToString(), this);
                    }).Wait();
                });
            }
            else
            {
                //If we are to unenroll then we are to use the account API to unenroll.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var request = new ApiRequest<SetEBillRequest_1>();

                    request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                    // Always "1" here, because this branch runs only when enrolled is false.
                    request.input.BillHandling = (enrolled ? "E" : "1");

                    AccountService.Account_SetEBill_1(request, response =>
                    {
                        AccountInfo.BillHandling = (enrolled ? "E" : "1");

                        MainApplication.Shared.PaperlessEnrolling = false;

                        UpdateUI();
                    }, error =>
                    {
                        MainApplication.DisplayOKDialog("Error", error, this);
                    }).Wait();
                });
            }
        }

        protected void RemoveApprovedEmailAddress(string email)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var request = new ApiRequest<SetEBill_EmailAddressRequest_1>();

                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                // Function "DELETE" together with the address asks the account service to remove
                // that address.
                request.input.Function = "DELETE";
                request.input.EmailAddress = email;

                AccountService.Account_SetEBill_EMailAddress_1(request, response =>
                {
                    // Removed locally only after success. The post lands before UpdateUI's post,
                    // so the draw leaves the address out.
                    RunOnUiThread(() => ApprovedEmails.Remove(email));

                    UpdateUI();
                }, error =>
                {
                    // No UpdateUI call on error, so the list still shows the address.
                    MainApplication.DisplayOKDialog("Error", error, this);
                }).Wait();
            });
        }
    }
}
