/*
 * Lets the user change the text-alert phone number and turn individual text alerts on or off. On
 * create it binds the views, shows the stored phone from the shared parent account details and
 * fetches the alert settings in a background task. Those settings are bound to the list through
 * ManageTextAlertsAdapter. Update saves a changed phone first and moves on to the settings only if
 * that succeeds. Each alert whose Status differs from the fetched copy is sent as its own request,
 * and SettingUpdateCount tracks the outstanding ones. The activity finishes when no alert changed
 * or when every request has succeeded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.ViewModels.API;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "ManageTextAlertsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ManageTextAlertsActivity : BaseActivity
    {
        /// <summary>
        /// Starts as an empty object and is replaced in LoadData by the details held in
        /// MainApplication.Shared. Save compares the typed phone against its TextPhone.
        /// </summary>
        public GetAccountInfoResult_1 ParentAccountDetails { get; set; } = new GetAccountInfoResult_1();

        /// <summary>
        /// Non-null from the start, so the null check in UpdateTextSettings passes even before the
        /// fetch returns. Only a successful fetch replaces it, and it is the baseline for spotting
        /// changed alerts.
        /// </summary>
        public GetTextSettingsResult_1 TextSettings { get; set; } = new GetTextSettingsResult_1();

        /// <summary>
        /// Number of setting updates still awaiting a successful reply, changed on the UI thread;
        /// Finish is called when it falls back to 0.
        /// </summary>
        public int SettingUpdateCount;

        //Define the layout that we use
        protected override int LayoutResource => Resource.Layout.fragment_manage_text_alerts;

        // Controls
        private EditText MobilePhone { get; set; }
        private RecyclerView TextAlertsRecycler { get; set; }
        private Button BtnCancel { get; set; }
        private Button BtnUpdate { get; set; }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Manage Text Alerts");
            InitView();
        }

        private void InitView()
        {
            //Init Controls
            MobilePhone = FindViewById<EditText>(Resource.Id.MobilePhone);
            TextAlertsRecycler = FindViewById<RecyclerView>(Resource.Id.TextAlertsRecycler);
            // Each control lookup here is null-checked, so a layout without one of these controls
            // skips that step instead of throwing.
            if (TextAlertsRecycler != null)
            {
                TextAlertsRecycler.FocusableInTouchMode = false;
            }

            BtnCancel = FindViewById<Button>(Resource.Id.BtnCancel);
            if (BtnCancel != null)
            {
                BtnCancel.Click += BtnCancel_Click;
            }

            BtnUpdate = FindViewById<Button>(Resource.Id.BtnUpdate);
            if (BtnUpdate != null)
            {
                BtnUpdate.Click += BtnUpdate_Click;
            }

            LoadData();
        }

        /// <summary>
        /// Validate user input and send the mobile phone
        /// </summary>
        private void Save()
        {
            // The phone is sent only when the field is non-empty and differs from the stored
            // TextPhone. For example, a cleared field, or 5550100 left unchanged, goes straight to
            // the alert settings, so an empty field never erases the stored number.
            if(MobilePhone.Text.Length > 0 && MobilePhone.Text != ParentAccountDetails.TextPhone)
            {
                UpdateMobilePhone();
            }
            else
            {
                UpdateTextSettings();
            }
        }

        /// <summary>
        /// Clear UI and global data
        /// </summary>
        private void Clear()
        {
            // Also zeroes SettingUpdateCount, so a new load starts with no updates counted as
            // outstanding.
            MobilePhone.Text = "";
            SettingUpdateCount = 0;
        }

        private void LoadData()
        {
            Clear();
            ParentAccountDetails = MainApplication.Shared.Fragment_MyAccount_ParentAccountDetails;
            // The stored phone is shown only when it is non-empty and is not
            // Config.EmptyPhoneNumber, so that value never appears in the field for editing.
            if (ParentAccountDetails.TextPhone != Config.EmptyPhoneNumber && ParentAccountDetails.TextPhone.Length > 0 && MobilePhone != null)
            {
                MobilePhone.Text = ParentAccountDetails.TextPhone;
            }

            GetTextSettings();
        }

        private void GetTextSettings()
        {
            ApiRequest<BaseRequestViewModel> request = new ApiRequest<BaseRequestViewModel>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;

            Task.Factory.StartNew(() => {
                Services.TextSettingsService.Account_GetTextSettings_1(request, response =>
                {
                    // A reply with ReturnStatus "false" leaves the list unbound and shows no
                    // message. On success, TextSettings is set on the background thread before the
                    // UI work is queued, so the adapter built on the UI thread sees the new data.
                    if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        TextSettings = response.Output.Result;
                        RunOnUiThread(() =>
                        {
                            // A new adapter is created on every successful load, so any toggles
                            // made in the old one are dropped.
                            TextAlertsRecycler.DestroyDrawingCache();
                            TextAlertsRecycler.SetAdapter(new ManageTextAlertsAdapter(TextSettings));
                            TextAlertsRecycler.GetAdapter().NotifyDataSetChanged();

                            // use this setting to improve performance if you know that changes
                            // in content do not change the layout size of the RecyclerView
                            TextAlertsRecycler.HasFixedSize = true;
                            TextAlertsRecycler.SetLayoutManager(new LinearLayoutManager(this));
                        });
                    }
                }, (errors) =>
                {
                    MainApplication.DisplayOKDialog("Error", "Unable to load text alert settings. Please try again later.", this);
                }).Wait();
            });
        }

        private void UpdateMobilePhone()
        {
            ApiRequest<SetTextPhoneRequest_1> request = new ApiRequest<SetTextPhoneRequest_1>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            // The number is sent exactly as typed, with no formatting applied here.
            request.input.NewTextPhone = MobilePhone.Text;
            Task.Factory.StartNew(() => {
                AccountService.Account_SetTextPhone_1(request, response =>
                {
                    RunOnUiThread(() =>
                    {
                        if (response != null)
                        {
                            // Any ReturnStatus other than "false" in any casing counts as success.
                            if (!response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                            {
                                //Update Phone settings/ Only do this if the phone update succeeds
                                UpdateTextSettings();
                            }
                            else
                            {
                                MainApplication.DisplayOKDialog("Save Error", "Unable to save text alert settings. Please try again later.", this);
                            }
                        }
                        else
                        {
                            MainApplication.DisplayOKDialog("Save Error", "Unable to save text alert settings. Please try again later.", this);
                        }
                    });
                }, (errors) =>
                {
                    MainApplication.DisplayOKDialog("Save Error", "Unable to save text alert settings. Please try again later.", this);
                }).Wait();
            });
        }

        private void UpdateTextSettings()
        {
            // Found records whether any alert differs. If none do, or the adapter or TextSettings
            // is missing, the activity finishes with nothing sent. Example: with three alerts of
            // which two were toggled, two requests go out, SettingUpdateCount reaches 2, and
            // Finish runs after the second successful reply.
            bool Found = false;
            SettingUpdateCount = 0;
            if (TextSettings != null && TextAlertsRecycler != null)
            {
                ManageTextAlertsAdapter adapter = TextAlertsRecycler.GetAdapter() as ManageTextAlertsAdapter;
                if (adapter != null)
                {
                    // Records are matched to the fetched baseline by SeqNumber, not by position.
                    foreach (GetTextSettingsResultRecord_1 r in adapter.DataSet.RecordIdSequence)
                    {
                        if (TextSettings.RecordIdSequence.Where(x => x.SeqNumber == r.SeqNumber).FirstOrDefault().Status != r.Status)
                        {
                            Found = true;
                            UpdateTextSettings(r.SeqNumber, r.Status);
                        }
                    }
                }
            }
            if (!Found)
            {
                Finish();
            }
        }

        private void UpdateTextSettings(int seqNumber, string status)
        {
            ApiRequest<SetTextSettingRequest_1> request = new ApiRequest<SetTextSettingRequest_1>();
            request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
            request.input.SeqNumber = seqNumber;
            request.input.Status = status;

            // Incremented before the task starts, so the count already includes this request when
            // its reply decrements it.
            SettingUpdateCount++;
            Task.Factory.StartNew(() => {
                TextSettingsService.Account_SetTextSetting_1(request, response =>
                {
                    // Counted down on the UI thread, after every changed setting was counted; a
                    // failed setting is reported and keeps the screen open.
                    RunOnUiThread(() =>
                    {
                        if (response == null || response.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                        {
                            MainApplication.DisplayOKDialog("Save Error", "Unable to save text alert settings. Please try again later.", this);
                        }
                        else if (--SettingUpdateCount == 0)
                        {
                            Finish();
                        }
                    });
                }, (errors) =>
                {
                    // Errors reported here skip the countdown, so SettingUpdateCount never reaches
                    // 0 and the screen stays open.
                    MainApplication.DisplayOKDialog("Save Error", "Unable to save text alert settings. Please try again later.", this);
                }).Wait();
            });
        }
        /// <summary>
        /// Only confirming closes the screen. Nothing already sent is undone, and no extra action
        /// is given for Cancel.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel?", this, () =>
            {
                Finish();
            }, null, true, true, "OK", "Cancel");
        }

        /// <summary>
        /// Save decides whether the phone goes out first or only the alert settings are sent.
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            Save();
        }
    }
}
