/*
 * Lists the account's voicemail boxes. Tapping a box stores its id and formatted phone number in
 * MainApplication.Shared and opens VoicemailMessagesActivity, which reads those two values.
 * GetAllBoxes first blanks both values, then loads the boxes on a background task. It keeps only
 * entries whose Type is "voicemailBox" in any letter case and wraps each one in a VoiceMailInfo.
 * The adapter is bound to the VoiceMailBoxes instance, which is only ever cleared and refilled, so
 * adapter positions index it directly.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using SolraFen.Services;
using SolraFen.ViewModels.API.Envoy;
using SolraFen.Models;
using SolraFen.Droid.Helpers;
using SolraFen.Utilities;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "VoicemailIndexActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VoicemailIndexActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_voicemailindex;

        RecyclerView RVIndex;
        RecyclerView.LayoutManager RVIndexManager;
        VMIndexAdapter RVIndexAdapter;

        /// <summary>
        /// Shared with VMIndexAdapter by reference, so it must be updated in place and on the UI
        /// thread.
        /// </summary>
        List<VoiceMailInfo> VoiceMailBoxes { get; set; } = new List<VoiceMailInfo>();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Voicemail Boxes");

            Initialize();
            GetAllBoxes();
        }

        protected void Initialize()
        {
            RVIndexAdapter = new VMIndexAdapter(VoiceMailBoxes);
            RVIndex = FindViewById<RecyclerView>(Resource.Id.RVVmIndex);
            RVIndex.FocusableInTouchMode = false;
            RVIndex.SetAdapter(RVIndexAdapter);
            RVIndexManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            RVIndex.SetLayoutManager(RVIndexManager);
            RVIndexAdapter.ItemClick += VoicemailClicked;
        }

        protected void GetAllBoxes()
        {
            // Blanking the selection before loading means an earlier choice is not carried
            // forward; VoicemailMessagesActivity finishes at once if either value is empty.
            MainApplication.Shared.SelectedVoicemailBoxId = "";
            MainApplication.Shared.SelectedVoicemailBoxPhoneNumber = "";

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                VoicemailService.Voicemail_GetBoxes_1(MainApplication.CurrentUserInfo.AccountNumber,
                response =>
                {
                    // A null response leaves the current list unchanged. The list is changed on the
                    // UI thread, where the adapter reads it.
                    if (response != null)
                    {
                        RunOnUiThread(() =>
                        {
                            VoiceMailBoxes.Clear();
                            response.Data.ForEach(data =>
                            {
                                // Entries of other types are skipped, so VoiceMailBoxes holds only
                                // boxes and its positions match the rows the adapter shows.
                                if (data.Type.Equals("voicemailBox", System.StringComparison.OrdinalIgnoreCase))
                                {
                                    var newVMBox = new VoiceMailInfo { MailBoxInfo = data };
                                    VoiceMailBoxes.Add(newVMBox);
                                }
                            });
                            RVIndexAdapter.NotifyDataSetChanged();
                        });
                    }
                },
                error =>
                {
                    MainApplication.DisplayOKDialog("Error", "Unable to load your voicemail boxes. Please try again later.", this);
                }).Wait();
            });
        }

        protected void VoicemailClicked(object sender, VMIndexAdapterClickEventArgs e)
        {
            // The tapped position indexes VoiceMailBoxes, the same list the adapter displays, so
            // it picks the box that was tapped.
            MainApplication.Shared.SelectedVoicemailBoxId = VoiceMailBoxes[e.Position].MailBoxInfo.Id;
            MainApplication.Shared.SelectedVoicemailBoxPhoneNumber = Input.FormatPhoneNumber(VoiceMailBoxes[e.Position].MailBoxInfo.Attributes.PhoneNumber);

            var intent = new Intent(this, typeof(VoicemailMessagesActivity));
            StartActivity(intent);
        }


    }

    /// <summary>
    /// Pairs a box's data with its settings. Both properties start as new empty objects so they are
    /// not null. This screen fills only MailBoxInfo.
    /// </summary>
    public class VoiceMailInfo
    {
        public Voicemail_GetBoxes_Data_1 MailBoxInfo { get; set; } = new Voicemail_GetBoxes_Data_1();
        public Voicemail_GetBoxSettings_1 MailBoxSettings { get; set; } = new Voicemail_GetBoxSettings_1();
    }
}
