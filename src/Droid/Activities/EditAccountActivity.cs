/*
 * Shows an account's name, number, addresses, email and phones, its two security questions with
 * answers, and its parental-control settings, and sends back only the groups the user changed.
 * InitView takes the account, details and parental-control objects held on MainApplication.Shared,
 * wires the views, then LoadData fills the screen and starts a background fetch whose callback
 * builds the two question spinners on the UI thread. Event handlers keep the Selected fields and
 * the two Allow flags in step with the controls. Save compares those fields and the text boxes
 * with the loaded values and starts one background request per changed group, counted in
 * AccountUpdateCount. Done counts each success down and closes the screen once the count reaches
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Text.Method;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Account profile editing activity.
    /// </summary>
    [Activity(Label = "EditAccountActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditAccountActivity : BaseActivity
    {
        #region Local Params

        /// <summary>
        /// User attributes: the name and email shown here, and the Username used as the id for the
        /// email and parental-control updates.
        /// </summary>
        public Identity_GetUser_Attributes_1 ParentAccount { get; set; } = new Identity_GetUser_Attributes_1();
        /// <summary>
        /// Parental controls; its Attributes hold the stored rating strings and the "1"/"0" flags
        /// that Save compares against.
        /// </summary>
        public Identity_GetUser_Included_1 ParentAccountParentalControls { get; set; } = new Identity_GetUser_Included_1();
        /// <summary>
        /// Account details: the account number, both phones, and four service and four billing
        /// address lines.
        /// </summary>
        public GetAccountInfoResult_1 ParentAccountDetails { get; set; } = new GetAccountInfoResult_1();
        /// <summary>
        /// Replaced by the fetched result once GetSecurityQuestions succeeds; until then Save
        /// compares against whatever a new instance holds.
        /// </summary>
        public GetSecurityQuestionResult_1 ParentSecurityQuestions { get; set; } = new GetSecurityQuestionResult_1();

        #endregion

        #region Visual Params

        /// <summary>
        /// The activity's layout resource ID.
        /// </summary>
        protected override int LayoutResource
        {
            get { return Resource.Layout.activity_edit_account; }
        }

        /// <summary>
        /// Number of requests from the current Save that have not yet reported success; Done closes
        /// the screen when it is zero or below.
        /// </summary>
        private int AccountUpdateCount { get; set; }
        private TextView Name { get; set; }
        private TextView AccountNumber { get; set; }
        private TextView ServiceAddress { get; set; }
        private TextView BillingAddress { get; set; }
        private EditText Email { get; set; }
        private EditText HomePhone { get; set; }
        private EditText MobilePhone { get; set; }
        private Spinner SecurityQuestion1Spinner { get; set; }
        private Spinner SecurityQuestion2Spinner { get; set; }
        private EditText SecurityQuestion1Answer { get; set; }
        private EditText SecurityQuestion2Answer { get; set; }
        private Spinner TVRatingsSpinner { get; set; }
        private Spinner MovieRatingsSpinner { get; set; }
        private Switch AllowUnratedSwitch { get; set; }
        private Switch AllowNsfwSwitch { get; set; }
        private Button BtnCancel { get; set; }
        private Button BtnUpdate { get; set; }
        /// <summary>
        /// Spinner positions index straight into these option arrays, and index 0 of each holds
        /// placeholder text.
        /// </summary>
        private string[] TVRatingsOptions { get; set; }
        private string[] MovieRatingsOptions { get; set; }
        private string[] SecurityQuestion1Options { get; set; }
        private string[] SecurityQuestion2Options { get; set; }
        /// <summary>
        /// Question text as picked in the spinners, or as fetched before a pick; sent as-is in
        /// UpdateSecurityQuestions.
        /// </summary>
        private string SelectedQuestion1 { get; set; } = "";
        private string SelectedQuestion2 { get; set; } = "";
        /// <summary>
        /// Ratings as sent to the server: lowercased when picked from a list, the stored value
        /// otherwise.
        /// </summary>
        private string SelectedTVRating { get; set; } = "";
        private string SelectedMovieRating { get; set; } = "";
        /// <summary>
        /// Mirrors of the two switches, sent as "1" or "0".
        /// </summary>
        private bool AllowUnrated { get; set; } = false;
        private bool AllowNsfw { get; set; } = false;

        #endregion

        #region Lifecycle

        /// <summary>
        /// Sets the title and builds the screen; the rest of the activity relies on InitView having
        /// found every view.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetTitle("Account Profile");
            InitView();
        }

        /// <summary>
        /// The three account objects are read from MainApplication.Shared first, because LoadData
        /// and Save use them directly. Handlers are attached before LoadData sets the controls, so
        /// those first settings already pass through them. Security questions are not read here;
        /// LoadData fetches them.
        /// </summary>
        private void InitView()
        {
            ParentAccount = MainApplication.Shared.Fragment_MyAccount_ParentAccount;
            ParentAccountDetails = MainApplication.Shared.Fragment_MyAccount_ParentAccountDetails;
            ParentAccountParentalControls = MainApplication.Shared.Fragment_MyAccount_ParentAccountParentalControls;

            Name = FindViewById<TextView>(Resource.Id.txtAccountOwnerName);
            AccountNumber = FindViewById<TextView>(Resource.Id.txtAccountNumber);
            ServiceAddress = FindViewById<TextView>(Resource.Id.txtAccountServiceAddress);
            BillingAddress = FindViewById<TextView>(Resource.Id.txtAccountBillingAddress);

            Email = FindViewById<EditText>(Resource.Id.txtAccountEmail);
            HomePhone = FindViewById<EditText>(Resource.Id.txtAccountHomePhone);
            MobilePhone = FindViewById<EditText>(Resource.Id.txtAccountMobilePhone);

            SecurityQuestion1Spinner = FindViewById<Spinner>(Resource.Id.spnSecurityQuestion1Options);
            SecurityQuestion2Spinner = FindViewById<Spinner>(Resource.Id.spnSecurityQuestion2Options);
            SecurityQuestion1Answer = FindViewById<EditText>(Resource.Id.txtSecurityQuestion1Answer);
            SecurityQuestion2Answer = FindViewById<EditText>(Resource.Id.txtSecurityQuestion2Answer);

            TVRatingsSpinner = FindViewById<Spinner>(Resource.Id.spnTVRatingOptions);
            MovieRatingsSpinner = FindViewById<Spinner>(Resource.Id.spnMovieRatingOptions);
            AllowUnratedSwitch = FindViewById<Switch>(Resource.Id.swchAllowUnrated);
            AllowNsfwSwitch = FindViewById<Switch>(Resource.Id.swchAllowNsfw);
            BtnCancel = FindViewById<Button>(Resource.Id.btnCancelChanges);
            // Cancel asks for confirmation; Update runs Save.
            BtnCancel.Click += BtnCancel_Click;
            BtnUpdate = FindViewById<Button>(Resource.Id.btnSaveChanges);
            BtnUpdate.Click += BtnUpdate_Click;

            // Setup the Parental Controls Spinners:
            List<String> tvRatings = new List<string>();
            // Index 0 is a placeholder, so spinner positions are shifted one from the Config list.
            // If the user picks the placeholder, the handler keeps the stored rating, so Save sees
            // no change.
            tvRatings.Add("Pick rating");
            // Config ratings follow the placeholder. For example, if Config held two ratings "ABC"
            // and "DEF", the options are ["Pick rating", "ABC", "DEF"], and position 2 gives
            // "def".
            tvRatings.AddRange(SolraFen.Shared.Config.ParentalTVRatings);
            TVRatingsOptions = tvRatings.ToArray();
            // Items use the sorting-spinner item layout, and the drop-down uses the support
            // library's simple item layout.
            var tvRatingArrayAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.view_sorting_spinner_item, TVRatingsOptions, 0f);
            tvRatingArrayAdapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
            TVRatingsSpinner.Adapter = tvRatingArrayAdapter;
            TVRatingsSpinner.ItemSelected += TVRatingsSpinner_ItemSelected;

            List<String> movieRatings = new List<string>();
            movieRatings.Add("Pick rating");
            // Same placeholder shift as the TV list.
            movieRatings.AddRange(SolraFen.Shared.Config.ParentalMovieRatings);
            MovieRatingsOptions = movieRatings.ToArray();
            var movieRatingArrayAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.view_sorting_spinner_item, MovieRatingsOptions, 0f);
            movieRatingArrayAdapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
            MovieRatingsSpinner.Adapter = movieRatingArrayAdapter;
            MovieRatingsSpinner.ItemSelected += MovieRatingsSpinner_ItemSelected;

            // Attached before LoadData sets Checked. A switch that changes state writes the same
            // value back through its handler, so the flags and switches agree either way.
            AllowUnratedSwitch.CheckedChange += AllowUnratedSwitch_CheckedChange;
            AllowNsfwSwitch.CheckedChange += AllowNsfwSwitch_CheckedChange;

            LoadData();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Text fields are filled straight from the cached objects. Each address keeps only its
        /// non-blank lines, joined by newlines. For example, lines "A", blank, "C", blank give
        /// "A\nC".
        /// </summary>
        private void LoadData()
        {
            Name.Text = ParentAccount.FirstName + " " + ParentAccount.LastName;
            AccountNumber.Text = ParentAccountDetails.AccountNumber;
            HomePhone.Text = ParentAccountDetails.HomePhone;
            MobilePhone.Text = ParentAccountDetails.TextPhone;
            Email.Text = ParentAccount.Email;

            var serviceAddress = "";
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.Address1))
                serviceAddress += ParentAccountDetails.Address1;
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.Address2))
                serviceAddress += "\n" + ParentAccountDetails.Address2;
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.Address3))
                serviceAddress += "\n" + ParentAccountDetails.Address3;
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.Address4))
                serviceAddress += "\n" + ParentAccountDetails.Address4;
            ServiceAddress.Text = serviceAddress;

            var billingAddress = "";
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.BillAddress1))
                billingAddress += ParentAccountDetails.BillAddress1;
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.BillAddress2))
                billingAddress += "\n" + ParentAccountDetails.BillAddress2;
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.BillAddress3))
                billingAddress += "\n" + ParentAccountDetails.BillAddress3;
            if (!String.IsNullOrWhiteSpace(ParentAccountDetails.BillAddress4))
                billingAddress += "\n" + ParentAccountDetails.BillAddress4;
            BillingAddress.Text = billingAddress;

            SelectedTVRating = ParentAccountParentalControls.Attributes.ParentalTv;
            SelectedMovieRating = ParentAccountParentalControls.Attributes.ParentalMovie;
            // Only the exact string "1" counts as allowed. Any other value, including "0" or null,
            // leaves the flag false.
            AllowUnrated = ParentAccountParentalControls.Attributes.AllowUnrated == "1";
            AllowNsfw = ParentAccountParentalControls.Attributes.AllowNsfw == "1";

            // SetSelection fires ItemSelected, which writes a lowercase value (or, for the
            // placeholder, the stored one) back into SelectedTVRating. That is why the handler was
            // attached before LoadData runs.
            TVRatingsSpinner.SetSelection(TVRatingsOptions.ToList().IndexOf(SelectedTVRating.ToUpper()));
            // The stored rating is uppercased to find its option, so a stored "abc" finds the
            // option "ABC". IndexOf gives -1 when no option text matches.
            MovieRatingsSpinner.SetSelection(MovieRatingsOptions.ToList().IndexOf(SelectedMovieRating.ToUpper()));
            // Setting Checked raises CheckedChange only when the state actually changes.
            AllowUnratedSwitch.Checked = AllowUnrated;
            AllowNsfwSwitch.Checked = AllowNsfw;

            // Started last. The question spinners stay empty until the fetch's callback fills
            // them.
            GetSecurityQuestions();
        }

        /// <summary>
        /// Wipes the shown values and the rating and flag fields. Done calls it just before Finish.
        /// </summary>
        private void Clear()
        {
            Name.Text = "";
            AccountNumber.Text = "";
            ServiceAddress.Text = "";
            BillingAddress.Text = "";
            Email.Text = "";
            HomePhone.Text = "";
            MobilePhone.Text = "";
            SecurityQuestion1Answer.Text = "";
            SecurityQuestion2Answer.Text = "";
            SelectedTVRating = "";
            SelectedMovieRating = "";
            AllowNsfw = false;
            AllowUnrated = false;
        }

        /// <summary>
        /// Each group is sent only if it differs from what was loaded. Blank email and phone boxes
        /// never start an update, so clearing a field sends nothing. Phones are compared exactly,
        /// while email, questions, answers and ratings are compared ignoring case.
        /// </summary>
        private void Save()
        {
            // Counts the updates this Save starts. It is set up front and raised before each
            // Update call, and Done takes it down on the UI thread only after this Save returns,
            // so the count cannot reach zero while later updates are still being started.
            AccountUpdateCount = 0;
            
            // Email
            if (Input.IsValidEmail(Email.Text.Trim()) && 
                Email.Text.Trim().Length > 0 && 
                !Email.Text.Trim().Equals(ParentAccount.Email, StringComparison.OrdinalIgnoreCase))
            {
                // The email must pass Input.IsValidEmail and differ, ignoring case, from the
                // current one. An invalid address is skipped silently.
                AccountUpdateCount++;
                UpdateEmail();
            }
                

            // HomePhone
            if (HomePhone.Text.Trim().Length > 0 && !HomePhone.Text.Trim().Equals(ParentAccountDetails.HomePhone))
            {
                // The trimmed box text is compared with the stored phone. For example, stored
                // "5551234" and typed " 5551234 " are equal, so no request is sent.
                AccountUpdateCount++;
                UpdateHomePhone();
            }

            // MobilePhone
            if (MobilePhone.Text.Trim().Length > 0 && !MobilePhone.Text.Trim().Equals(ParentAccountDetails.TextPhone))
            {
                AccountUpdateCount++;
                UpdateMobilePhone();
            }

            // Security Questions
            bool securityUpdateQuestions = false;
            // Any change to either question, or a non-blank answer that differs, sends all four
            // values in one request.
            if (!SelectedQuestion1.Equals(ParentSecurityQuestions.Section1Question, StringComparison.OrdinalIgnoreCase))
                securityUpdateQuestions = true;
            if (!SelectedQuestion2.Equals(ParentSecurityQuestions.Section2Question, StringComparison.OrdinalIgnoreCase))
                securityUpdateQuestions = true;
            // A blank answer box never starts an update on its own.
            if (SecurityQuestion1Answer.Text.Trim().Length > 0 && !SecurityQuestion1Answer.Text.Trim().Equals(ParentSecurityQuestions.Section1Answer, StringComparison.OrdinalIgnoreCase))
                securityUpdateQuestions = true;
            if (SecurityQuestion2Answer.Text.Trim().Length > 0 && !SecurityQuestion2Answer.Text.Trim().Equals(ParentSecurityQuestions.Section2Answer, StringComparison.OrdinalIgnoreCase))
                securityUpdateQuestions = true;

            if (securityUpdateQuestions)
            {
                AccountUpdateCount++;
                UpdateSecurityQuestions();
            }

            // Parental Controls
            bool parentalControlsUpdate = false;
            // The comparison ignores case, so a lowercased spinner value matches the stored rating
            // whatever its case. The placeholder keeps the stored value and therefore never counts
            // as a change.
            if (!SelectedTVRating.Equals(ParentAccountParentalControls.Attributes.ParentalTv, StringComparison.OrdinalIgnoreCase))
                parentalControlsUpdate = true;
            if (!SelectedMovieRating.Equals(ParentAccountParentalControls.Attributes.ParentalMovie, StringComparison.OrdinalIgnoreCase))
                parentalControlsUpdate = true;
            // A stored flag that is neither "1" nor "0" always counts as a change. For example,
            // with AllowUnrated false and a stored null, null != "0", so an update is sent.
            if ((AllowUnrated && ParentAccountParentalControls.Attributes.AllowUnrated != "1") || 
                (!AllowUnrated && ParentAccountParentalControls.Attributes.AllowUnrated != "0"))
                parentalControlsUpdate = true;
            if ((AllowNsfw && ParentAccountParentalControls.Attributes.AllowNsfw != "1") ||
                (!AllowNsfw && ParentAccountParentalControls.Attributes.AllowNsfw != "0"))
                parentalControlsUpdate = true;

            if (parentalControlsUpdate)
            {
                AccountUpdateCount++;
                UpdateParentalControls();
            }

            // Only checks the count, without counting down. If nothing changed, the count is 0 and
            // the screen closes at once. Otherwise the screen waits for the callbacks.
            Done(false);
        }

        /// <summary>
        /// Called once per successful update. A failed one shows an error instead and never counts
        /// down, so the screen stays open for another try. Callbacks may run off the UI thread, so
        /// the count and the closing are posted to the UI thread.
        /// </summary>
        public void Done(bool decrementCount = true)
        {
            // RunOnUiThread runs the action at once when already on the UI thread, as it is for
            // Save's Done(false). Worked example: email and mobile changed gives a count of 2.
            // Done(false) sees 2 and keeps the screen open. The first success makes it 1, and the
            // second makes it 0, which triggers Clear and Finish.
            RunOnUiThread(() =>
            {
                if (decrementCount)
                    AccountUpdateCount--;

                // Compares with "<= 0" rather than "== 0".
                if (AccountUpdateCount <= 0)
                {
                    Clear();
                    Finish();
                }
            });
        }

        /// <summary>
        /// A failed or refused update: the error is shown and Done is not called.
        /// </summary>
        private void SaveFailed()
        {
            // Leaves AccountUpdateCount unchanged. Any request from the same Save that later
            // succeeds still counts down from the current value.
            MainApplication.DisplayOKDialog("Save Error", "Unable to save your account changes. Please try again later.", this);
        }

        /// <summary>
        /// Has an empty body. GetSecurityQuestions calls it after the fetch, whether the fetch
        /// succeeds or fails.
        /// </summary>
        public void ToggleView()
        {
            
        }

        /// <summary>
        /// The request uses the current user's account number. The service call runs in a new task
        /// and waits there on what the call returns, so the UI thread is not blocked. The callback
        /// moves back to the UI thread before touching any view.
        /// </summary>
        private void GetSecurityQuestions()
        {
            // Fetch the User's Questions:
            var request = new ApiRequest<BaseRequestViewModel>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

            Task.Factory.StartNew(() =>
            {
                SecurityQuestionService.Account_GetSecurityQuestions_1(request, response =>
                {
                    RunOnUiThread(() =>
                    {
                        // A response counts as success unless it is null or its ReturnStatus
                        // equals "false", ignoring case. On failure, the spinners and answers are
                        // left unset.
                        if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        {
                            ParentSecurityQuestions = response.Output.Result;

                            // SecurityQuestion1Options
                            List<String> securityQuestion1s = new List<string>();
                            // Question 1 options come from RecordIdSequence, after a placeholder
                            // at index 0.
                            securityQuestion1s.Add("Select a question");
                            securityQuestion1s.AddRange(response.Output.Result.RecordIdSequence.Select(x => x.Section1ValidQuestion));
                            SecurityQuestion1Options = securityQuestion1s.ToArray();

                            // The stored question is recorded before the handler is attached.
                            // SetSelection then moves the spinner to the matching option, and its
                            // ItemSelected writes that text back.
                            SelectedQuestion1 = response.Output.Result.Section1Question;
                            SecurityQuestion1Answer.Text = response.Output.Result.Section1Answer;
                            
                            var question1ArrayAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.view_sorting_spinner_item, SecurityQuestion1Options, 0f);
                            question1ArrayAdapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
                            SecurityQuestion1Spinner.Adapter = question1ArrayAdapter;
                            SecurityQuestion1Spinner.ItemSelected += SecurityQuestion1Spinner_ItemSelected;
                            SecurityQuestion1Spinner.SetSelection(SecurityQuestion1Options.ToList().IndexOf(SelectedQuestion1));

                            // SecurityQuestion2Options
                            List<String> securityQuestion2s = new List<string>();
                            securityQuestion2s.Add("Select a question");
                            // Question 2 options come from RecordId1Sequence, which is separate
                            // from the question 1 list.
                            securityQuestion2s.AddRange(response.Output.Result.RecordId1Sequence.Select(x => x.Section2ValidQuestion));
                            SecurityQuestion2Options = securityQuestion2s.ToArray();

                            SelectedQuestion2 = response.Output.Result.Section2Question;
                            SecurityQuestion2Answer.Text = response.Output.Result.Section2Answer;

                            var question2ArrayAdapter = new DefaultSpinnerAdapter(this, Resource.Layout.view_sorting_spinner_item, SecurityQuestion2Options, 0f);
                            question2ArrayAdapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
                            SecurityQuestion2Spinner.Adapter = question2ArrayAdapter;
                            SecurityQuestion2Spinner.ItemSelected += SecurityQuestion2Spinner_ItemSelected;
                            SecurityQuestion2Spinner.SetSelection(SecurityQuestion2Options.ToList().IndexOf(SelectedQuestion2));
                        }

                        // Already on the UI thread here, so this runs ToggleView immediately.
                        RunOnUiThread(() => ToggleView());
                    });
                },
                errors =>
                {
                    // Transport errors only call ToggleView. The question spinners stay empty and
                    // SelectedQuestion1 and 2 keep "".
                    RunOnUiThread(() => ToggleView());
                }).Wait();
            });
        }

        #region Security Questions

        /// <summary>
        /// Both questions and both answers are sent together, with the answers exactly as typed and
        /// not trimmed.
        /// </summary>
        private void UpdateSecurityQuestions()
        {
            var request = new ApiRequest<SetSecurityQuestionRequest_1>();
            request.input.AccountNumber = Config.CurrentUserInfo.AccountNumber;
            request.input.Section1Question = SelectedQuestion1;
            request.input.Section1Answer = SecurityQuestion1Answer.Text;
            request.input.Section2Question = SelectedQuestion2;
            request.input.Section2Answer = SecurityQuestion2Answer.Text;

            Task.Factory.StartNew(() =>
            {
                SecurityQuestionService.Account_SetSecurityQuestions_1(request, response =>
                {
                    // Uses the same success rule as the fetch. A refusal shows the error and does
                    // not count down.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        Done();
                    else
                        SaveFailed();
                },
                error =>
                {
                    SaveFailed();
                }).Wait();
            });
        }

        #endregion

       #region Account

        /// <summary>
        /// Username serves both as the call's identifier and as Data.Id. The success callback
        /// counts down without inspecting the response.
        /// </summary>
        private void UpdateEmail()
        {
            var updateInfo = new Identity_UpdateUser_1();
            updateInfo.Data.Id = ParentAccount.Username;
            updateInfo.Data.Attributes.Email = Email.Text.Trim();

            Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_UpdateUser_1(ParentAccount.Username, updateInfo,
                    userResponse =>
                    {
                        Done();
                    },
                    error =>
                    {
                        SaveFailed();
                    }).Wait();
            });
        }


        /// <summary>
        /// Sends the box text as typed, not the trimmed text that Save compared.
        /// </summary>
        private void UpdateHomePhone()
        {
            var request = new ApiRequest<SetHomePhoneRequest_1>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            request.input.NewHomePhone = HomePhone.Text;

            Task.Factory.StartNew(() =>
            {
                AccountService.Account_SetHomePhone_1(request, response =>
                {
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        Done();
                    else
                        SaveFailed();
                },
                errors =>
                {
                    SaveFailed();
                }).Wait();
            });
        }

        /// <summary>
        /// The mobile field maps to the account's TextPhone, matching what LoadData showed. The
        /// text is sent untrimmed.
        /// </summary>
        private void UpdateMobilePhone()
        {
            var request = new ApiRequest<SetTextPhoneRequest_1>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            request.input.NewTextPhone = MobilePhone.Text;

            Task.Factory.StartNew(() =>
            {
                AccountService.Account_SetTextPhone_1(request, response =>
                {
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        Done();
                    else
                        SaveFailed();
                },
                errors =>
                {
                    SaveFailed();
                }).Wait();
            });
        }

        #endregion

        /// <summary>
        /// Sends all four parental values, not only the changed ones. The flags go out as "1"/"0",
        /// and each rating goes as held in its Selected field.
        /// </summary>
        private void UpdateParentalControls()
        {
            var newParentalControls = new Identity_UpdateParentalControls_1();
            newParentalControls.Data.Id = ParentAccount.Username;
            newParentalControls.Data.Attributes.ParentalTv = SelectedTVRating;
            newParentalControls.Data.Attributes.ParentalMovie = SelectedMovieRating;
            newParentalControls.Data.Attributes.AllowUnrated = AllowUnrated ? "1" : "0";
            newParentalControls.Data.Attributes.AllowNsfw = AllowNsfw ? "1" : "0";

            Task.Factory.StartNew(() =>
            {
                IdentityService.Identity_UpdateParentalControls_1(ParentAccount.Username, newParentalControls,
                    parentalControlsResponse =>
                    {
                        Done();
                    },
                    error =>
                    {
                        SaveFailed();
                    }).Wait();
            });
        }

        #endregion

        #region Event Handlers

        private void SecurityQuestion1Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Position 0 stores the placeholder text itself, and Save then compares and sends it
            // like any other question.
            SelectedQuestion1 = SecurityQuestion1Options[e.Position];
        }

        private void SecurityQuestion2Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SelectedQuestion2 = SecurityQuestion2Options[e.Position];
        }

        private void TVRatingsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // For example, picking an option that reads "ABC" stores "abc".
            SelectedTVRating = e.Position > 0 ? TVRatingsOptions[e.Position].ToLower() : ParentAccountParentalControls.Attributes.ParentalTv;
        }

        private void MovieRatingsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SelectedMovieRating = e.Position > 0 ? MovieRatingsOptions[e.Position].ToLower() : ParentAccountParentalControls.Attributes.ParentalMovie;
        }

        void AllowUnratedSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Only the field changes here; nothing is sent until Save.
            AllowUnrated = e.IsChecked;
        }

        void AllowNsfwSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            AllowNsfw = e.IsChecked;
        }

        /// <summary>
        /// Save starts its requests and returns without waiting for them.
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The dialog's OK action calls Finish without sending anything, so unsaved edits are
            // dropped. The dialog's Cancel keeps the screen.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () =>
            {
                Finish();
            },
            null, true, true, "OK", "Cancel");
        }

        #endregion
    }
}
