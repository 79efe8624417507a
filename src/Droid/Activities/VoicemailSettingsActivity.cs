/*
 * Shows the settings of the voicemail box whose id and phone number are held in
 * MainApplication.Shared, and opens a page for changing them. OnCreate binds the labels and closes
 * the activity when either value is missing. OnStart then loads the box settings on every start,
 * and a successful load chains into LoadBoxInfo for the two email-forwarding flags. Each load runs
 * on a background task and writes labels back through RunOnUiThread; a null response or an error
 * leaves the labels unchanged. The edit button pulls a link out of the features response and hands
 * it to a viewer app.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using System;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "VoicemailSettingsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VoicemailSettingsActivity : BaseActivity
    {
        /// <summary>
        /// Value labels filled from the two service responses; only the phone box label is set
        /// directly in Initialize.
        /// </summary>
        TextView VMSettingsLblPhonebox;
        TextView VMSettingsLblScreeningForwardNumberValue;
        TextView VMSettingsLblAnonymousCallerValue;
        TextView VMSettingsLblTollfreeCallerValue;
        TextView VMSettingsLblAllOtherCallersValue;
        TextView VMSettingsLblCallWaitingValue;
        TextView VMSettingsLblDoNotDisturbValue;
        TextView VMSettingsLblOptionValue;
        TextView VMSettingsLblNoAnswerValue;
        TextView VMSettingsLblBusyValue;
        TextView VMSettingsLblOutofServiceValue;
        TextView VMSettingsLblCallerIDValue;
        TextView VMSettingsLblTimeZoneValue;
        TextView VMSettingsLblLanguageValue;
        TextView VMSettingsLblForwardVMsValue;
        TextView VMSettingsLblKeepCopyVMValue;
        Button BtnEditSettings;

        protected override int LayoutResource => Resource.Layout.activity_vmsettings;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Voicemail Settings");
            Initialize();
            // Runs after Initialize. If it calls Finish here, Android skips OnStart, so
            // LoadSettings never runs without a selected box.
            VMBoxSelectedCheck();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Loading in OnStart rather than OnCreate refreshes the labels each time the activity
            // comes back into view, for example after returning from the features page.
            LoadSettings();
        }

        protected void Initialize()
        {
            VMSettingsLblPhonebox = FindViewById<TextView>(Resource.Id.VMSettingsLblPhonebox);
            // Shown straight from shared state, without waiting for any service call.
            VMSettingsLblPhonebox.Text = MainApplication.Shared.SelectedVoicemailBoxPhoneNumber;

            VMSettingsLblScreeningForwardNumberValue = FindViewById<TextView>(Resource.Id.VMSettingsLblScreeningForwardNumberValue);
            VMSettingsLblAnonymousCallerValue = FindViewById<TextView>(Resource.Id.VMSettingsLblAnonymousCallerValue);
            VMSettingsLblTollfreeCallerValue = FindViewById<TextView>(Resource.Id.VMSettingsLblTollfreeCallerValue);
            VMSettingsLblAllOtherCallersValue = FindViewById<TextView>(Resource.Id.VMSettingsLblAllOtherCallersValue);
            VMSettingsLblCallWaitingValue = FindViewById<TextView>(Resource.Id.VMSettingsLblCallWaitingValue);
            VMSettingsLblDoNotDisturbValue = FindViewById<TextView>(Resource.Id.VMSettingsLblDoNotDisturbValue);
            VMSettingsLblOptionValue = FindViewById<TextView>(Resource.Id.VMSettingsLblOptionValue);
            VMSettingsLblNoAnswerValue = FindViewById<TextView>(Resource.Id.VMSettingsLblNoAnswerValue);
            VMSettingsLblBusyValue = FindViewById<TextView>(Resource.Id.VMSettingsLblBusyValue);
            VMSettingsLblOutofServiceValue = FindViewById<TextView>(Resource.Id.VMSettingsLblOutofServiceValue);
            VMSettingsLblCallerIDValue = FindViewById<TextView>(Resource.Id.VMSettingsLblCallerIDValue);
            VMSettingsLblTimeZoneValue = FindViewById<TextView>(Resource.Id.VMSettingsLblTimeZoneValue);
            VMSettingsLblLanguageValue = FindViewById<TextView>(Resource.Id.VMSettingsLblLanguageValue);
            VMSettingsLblForwardVMsValue = FindViewById<TextView>(Resource.Id.VMSettingsLblForwardVMsValue);
            VMSettingsLblKeepCopyVMValue = FindViewById<TextView>(Resource.Id.VMSettingsLblKeepCopyVMValue);

            BtnEditSettings = FindViewById<Button>(Resource.Id.BtnEditSettings);
            BtnEditSettings.Click += BtnVMSettings_Click;
        }

        protected void LoadSettings()
        {
            // The account number and box id are read when the request is made.
            Task.Factory.StartNew(() => {
                VoicemailService.Voicemail_GetBoxSettings_1(
                    MainApplication.CurrentUserInfo.AccountNumber,
                    MainApplication.Shared.SelectedVoicemailBoxId,
                    (response) => {
                        if (response != null)
                        {
                            RunOnUiThread(() => {
                                // The forwarding list is rebuilt from scratch: the label is
                                // blanked, then each number is appended with a ", " separator
                                // after the first. For example, numbers A and B give "A, B".
                                VMSettingsLblScreeningForwardNumberValue.Text = "";
                                response.Data.Attributes.CallScreeningSettings.CustomCallScreenList.ForEach((num) =>
                                {
                                    VMSettingsLblScreeningForwardNumberValue.Text +=
                                        (string.IsNullOrWhiteSpace(VMSettingsLblScreeningForwardNumberValue.Text) ? "" : ", ") +
                                        num.TelephoneNumber;
                                });
                                VMSettingsLblAnonymousCallerValue.Text = response.Data.Attributes.CallScreeningSettings.AnonymousCallScreen;
                                VMSettingsLblTollfreeCallerValue.Text = response.Data.Attributes.CallScreeningSettings.TollFreeCallScreen;
                                VMSettingsLblAllOtherCallersValue.Text = response.Data.Attributes.CallScreeningSettings.DefaultCallScreen;
                                // Boolean flags are shown as "Enabled" or "Disabled"; the other
                                // labels show the service's text as it comes.
                                VMSettingsLblCallWaitingValue.Text = response.Data.Attributes.CallHandlingSettings.CallWaitingEnabled ? "Enabled" : "Disabled";
                                VMSettingsLblDoNotDisturbValue.Text = response.Data.Attributes.CallHandlingSettings.DoNotDisturbEnabled ? "Enabled" : "Disabled";
                                VMSettingsLblOptionValue.Text = response.Data.Attributes.CallHandlingSettings.CallHandlingOptionType;
                                VMSettingsLblNoAnswerValue.Text = response.Data.Attributes.CallHandlingSettings.RingPhoneCallHandling.NoAnswerCalHandling.Type;
                                VMSettingsLblBusyValue.Text = response.Data.Attributes.CallHandlingSettings.RingPhoneCallHandling.BusyCallHandling.Type;
                                VMSettingsLblOutofServiceValue.Text = response.Data.Attributes.CallHandlingSettings.RingPhoneCallHandling.UnregisteredCallHandling.Type;
                                VMSettingsLblCallerIDValue.Text = response.Data.Attributes.CallerIdConfig.ExternalCallerIdVisible ? "Enabled" : "Disabled";
                                VMSettingsLblTimeZoneValue.Text = response.Data.Attributes.TimeZone;
                                VMSettingsLblLanguageValue.Text = response.Data.Attributes.LanguageTag;

                                // Box info is requested only after the settings have been applied,
                                // so the two forwarding labels are filled by a second, separate
                                // call.
                                LoadBoxInfo();
                            });
                        }
                    },
                    (error) => { }
                ).Wait();
            });
        }

        protected void LoadBoxInfo()
        {
            Task.Factory.StartNew(() => {
                VoicemailService.Voicemail_GetBox_1(
                    MainApplication.CurrentUserInfo.AccountNumber,
                    MainApplication.Shared.SelectedVoicemailBoxId,
                    (response) => {
                        if (response != null)
                        {
                            RunOnUiThread(() => {
                                VMSettingsLblForwardVMsValue.Text = response.Data.Attributes.VoicemailToEmailEnabled ? "Enabled" : "Disabled";
                                VMSettingsLblKeepCopyVMValue.Text = response.Data.Attributes.VoicemailKeepAfterEmail ? "Enabled" : "Disabled";
                            });
                        }
                    },
                    (error) => { }
                ).Wait();
            });
        }

        public void BtnVMSettings_Click(object sender, EventArgs args)
        {
            Task.Factory.StartNew(() => {
                VoicemailService.Voicemail_ManageFeatures_1(
                    MainApplication.CurrentUserInfo.AccountNumber,
                    (response) => {
                        if (response != null)
                        {
                            // The response is treated as text, and the group captures everything
                            // between href=" and the last double quote on that line; for example,
                            // <a href="x"> gives x. With no match the tap does nothing.
                            var match = System.Text.RegularExpressions.Regex.Match(response, @"href=""(.*)""");
                            if (match.Success)
                            {
                                RunOnUiThread(() => {
                                    Intent intent = new Intent(Intent.ActionView);
                                    // SetFlags replaces any existing flags with
                                    // GrantReadUriPermission before the URI is handed to whichever
                                    // app handles ACTION_VIEW.
                                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                                    intent.SetData(Android.Net.Uri.Parse(match.Groups[1].Value));
                                    StartActivity(intent);
                                });
                            }
                        }
                    },
                    (error) => { MainApplication.DisplayOKDialog("Error", "Unable to open the voicemail features page. Please try again later.", this); }
                ).Wait();
            });
        }

        protected void VMBoxSelectedCheck()
        {
            // Both the box id and the phone number must be present; if either is null or empty the
            // activity closes.
            if (string.IsNullOrEmpty(MainApplication.Shared.SelectedVoicemailBoxId) || 
                string.IsNullOrEmpty(MainApplication.Shared.SelectedVoicemailBoxPhoneNumber))
            {
                Finish();
            }
        }
    }
}
