/*
 * Lists the messages in the selected voicemail box and plays one at a time, with play/pause,
 * 10-second skips and a seek bar. The box id and phone number come from MainApplication.Shared,
 * and VMBoxSelectedCheck finishes the activity when either is missing. Choosing a message disables
 * the player and downloads the MP3 into the cache directory. On the UI thread it then sets VmUri,
 * highlights the row and creates a fresh MediaPlayer. While playing, a Handler reposts
 * ProgressUpdate every second to move the seek bar and the time label. Deleting a message disables
 * the player, clears the highlight and reloads the list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using System.Collections.Generic;
using System.IO;
using Android.Media;
using SolraFen.ViewModels.API.Envoy;
using Android.Widget;
using System;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "VoicemailMessagesActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VoicemailMessagesActivity : BaseActivity
    {
        /// <summary>
        /// Created as the activity is constructed on the main thread, so the progress callbacks it
        /// posts run on the UI thread, where they may touch views.
        /// </summary>
        Handler ProgressHandler = new Handler();
        /// <summary>
        /// Player and VmUri are both non-null only after a message has been downloaded and loaded,
        /// and every playback handler checks both before acting.
        /// </summary>
        MediaPlayer Player;
        Android.Net.Uri VmUri;

        protected override int LayoutResource => Resource.Layout.activity_voicemailmessages;

        /// <summary>
        /// Shared with VMMessagesAdapter by reference; it is cleared and refilled in place on the
        /// UI thread.
        /// </summary>
        List<Voicemail_GetMessages_Data_1> VoicemailMessages = new List<Voicemail_GetMessages_Data_1>();

        TextView LblPhoneTitle;
        Button BtnGoToSettings;

        RecyclerView RVMessages;
        RecyclerView.LayoutManager RVMessagesManager;
        VMMessagesAdapter RVMessagesAdapter;

        AppCompatImageView ImagePlay;
        Button BtnPlay;
        Button BtnRewind;
        Button BtnFastFowards;
        AppCompatTextView LblCurrentTime;
        TextView LblTimeDivider;
        AppCompatTextView LblTotalTime;
        TextView LblNoMsgs;
        View ViewVMPlayer;
        SeekBar VMSeekBar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Voicemail Messages");

            // Finish only schedules the activity to close, so Initialize and LoadVoicemailData
            // still run when no box is selected.
            VMBoxSelectedCheck();
            Initialize();
            LoadVoicemailData();
        }

        protected void Initialize()
        {
            ImagePlay = FindViewById<AppCompatImageView>(Resource.Id.imagePlay);
            BtnPlay = FindViewById<Button>(Resource.Id.btnPlay);
            BtnPlay.Click += PlayVM;
            BtnFastFowards = FindViewById<Button>(Resource.Id.btnFowards);
            BtnFastFowards.Click += FastForward;
            BtnRewind = FindViewById<Button>(Resource.Id.btnRewind);
            BtnRewind.Click += Rewind;
            LblCurrentTime = FindViewById<AppCompatTextView>(Resource.Id.lblCurrentTime);
            LblTotalTime = FindViewById<AppCompatTextView>(Resource.Id.lblTotalTime);
            VMSeekBar = FindViewById<SeekBar>(Resource.Id.vmSeekbar);
            VMSeekBar.ProgressChanged += SeekProgChanged;
            LblTimeDivider = FindViewById<TextView>(Resource.Id.lblTimerDivier);
            ViewVMPlayer = FindViewById<View>(Resource.Id.vmPlayerView);
            LblNoMsgs = FindViewById<TextView>(Resource.Id.lblNoMsgs);
            LblPhoneTitle = FindViewById<TextView>(Resource.Id.lblPhoneNumberTitle);
            LblPhoneTitle.Text = MainApplication.Shared.SelectedVoicemailBoxPhoneNumber;
            BtnGoToSettings = FindViewById<Button>(Resource.Id.btnGoToSettings);
            BtnGoToSettings.Click += BtnGoToSettings_Click;

            RVMessagesAdapter = new VMMessagesAdapter(VoicemailMessages);
            RVMessages = FindViewById<RecyclerView>(Resource.Id.RVVmMessages);
            RVMessages.FocusableInTouchMode = false;
            RVMessages.SetAdapter(RVMessagesAdapter);
            RVMessagesManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            RVMessages.SetLayoutManager(RVMessagesManager);
            RVMessagesAdapter.LoadClick += VoicemailSelected;
            RVMessagesAdapter.DeleteClick += DeleteMessage;

            // The player controls start disabled and dimmed until a message is selected.
            TogglePlayerAvailability(false);
        }

        /// <summary>
        /// Fetches the box's messages on a background task and rebuilds the list on the UI thread.
        /// A null response leaves the list as it was, and errors show a dialog.
        /// </summary>
        protected void LoadVoicemailData()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                VoicemailService.Voicemail_GetMessages_1(MainApplication.CurrentUserInfo.AccountNumber, MainApplication.Shared.SelectedVoicemailBoxId,
                response =>
                {
                    if (response != null)
                    {
                        RunOnUiThread(() =>
                        {
                            VoicemailMessages.Clear();
                            response.Data.ForEach(msg =>
                            {
                                VoicemailMessages.Add(msg);
                            });

                            // The "no messages" label is shown only when the reply holds zero
                            // messages, and the list view stays in place either way.
                            if(VoicemailMessages.Count > 0)
                            {
                                LblNoMsgs.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                LblNoMsgs.Visibility = ViewStates.Visible;
                            }

                            RVMessagesAdapter.NotifyDataSetChanged();
                        });
                    }
                },
                error =>
                {
                    MainApplication.DisplayOKDialog("Error", "Unable to load your voicemail messages. Please try again later.", this);
                }).Wait();
            });
        }

        protected void BtnGoToSettings_Click(object sender, System.EventArgs args)
        {
            var intent = new Intent(this, typeof(VoicemailSettingsActivity));
            StartActivity(intent);
        }

        protected void VMBoxSelectedCheck()
        {
            if (string.IsNullOrEmpty(MainApplication.Shared.SelectedVoicemailBoxId) || string.IsNullOrEmpty(MainApplication.Shared.SelectedVoicemailBoxPhoneNumber))
            {
                Finish();
            }
        }

        /// <summary>
        /// Toggles between pause and play on the loaded message, swapping the icon to match; it
        /// does nothing until a message is loaded.
        /// </summary>
        protected void PlayVM(object sender, System.EventArgs args)
        {
            if (VmUri != null && Player != null)
            {
                if (Player.IsPlaying)
                {
                    Player.Pause();
                    ImagePlay.SetImageResource(Resource.Drawable.play);
                }
                else
                {
                    // The analytics event is logged every time playback starts or resumes, not
                    // once per message.
                    MainApplication.mFirebaseAnaltics.LogEvent("play_voicemail", new Bundle());

                    Player.Start();
                    // Starts the one-second progress loop; ProgressUpdate keeps reposting itself
                    // only while the player is still playing.
                    ProgressHandler.PostDelayed(ProgressUpdate, 1000);
                    ImagePlay.SetImageResource(Resource.Drawable.pause);
                }
            }
        }

        protected void Rewind(object sender, System.EventArgs args)
        {
            if (VmUri != null && Player != null)
            {
                // Seeks back 10000 ms, so a position of 25000 ms moves to 15000 ms. ProgressUpdate
                // then refreshes the seek bar and label at once rather than on the next tick.
                Player.SeekTo(Player.CurrentPosition - 10000);
                ProgressUpdate();
            }
        }

        protected void FastForward(object sender, System.EventArgs args)
        {
            if (VmUri != null && Player != null)
            {
                // Seeks ahead 10000 ms, so a position of 25000 ms moves to 35000 ms, then
                // refreshes the display at once.
                Player.SeekTo(Player.CurrentPosition + 10000);
                ProgressUpdate();
            }
        }

        /// <summary>
        /// The seek bar's Max is the player's Duration in milliseconds, so CurrentPosition can be
        /// assigned to Progress directly. Once playback has paused or reached the end, the loop
        /// stops reposting and the icon returns to play.
        /// </summary>
        protected void ProgressUpdate()
        {
            VMSeekBar.Progress = Player.CurrentPosition;
            LblCurrentTime.Text = Input.ConvertMillisecondsToMinutesAndSeconds(Player.CurrentPosition);

            if (Player.IsPlaying)
            {
                ProgressHandler.PostDelayed(ProgressUpdate, 1000);
            }
            else
            {
                ImagePlay.SetImageResource(Resource.Drawable.play);
            }
        }

        protected void SeekProgChanged(object sender, SeekBar.ProgressChangedEventArgs args)
        {
            // Setting Progress from ProgressUpdate also raises this event; the FromUser check
            // stops each tick from seeking the player to the spot it is already at.
            if (args.FromUser && VmUri != null && Player != null)
            {
                LblCurrentTime.Text = Input.ConvertMillisecondsToMinutesAndSeconds(VMSeekBar.Progress);
                Player.SeekTo(VMSeekBar.Progress);
            }
        }

        /// <summary>
        /// Stops any current player and resets the icon whether enabling or disabling. Disabling
        /// also zeroes the seek bar and both time labels. Controls are shown at full opacity when
        /// active and at 0.3 when not, and their Enabled state follows.
        /// </summary>
        protected void TogglePlayerAvailability(bool active)
        {
            if(Player != null)
            {
                Player.Stop();
                ImagePlay.SetImageResource(Resource.Drawable.play);
            }

            if(!active)
            {
                VMSeekBar.Max = 0;
                VMSeekBar.Progress = 0;
                LblCurrentTime.Text = "0:00";
                LblTotalTime.Text = "0:00";
            }

            var playBtnAlpha = active ? 1.0f : 0.3f;
            BtnPlay.Alpha = playBtnAlpha;
            BtnRewind.Alpha = playBtnAlpha;
            BtnFastFowards.Alpha = playBtnAlpha;
            LblCurrentTime.Alpha = playBtnAlpha;
            LblTotalTime.Alpha = playBtnAlpha;
            VMSeekBar.Alpha = playBtnAlpha;
            LblTimeDivider.Alpha = playBtnAlpha;
            ViewVMPlayer.Alpha = playBtnAlpha;

            BtnPlay.Enabled = active;
            BtnRewind.Enabled = active;
            BtnFastFowards.Enabled = active;
            VMSeekBar.Enabled = active;
        }

        protected void VoicemailSelected(object sender, VMMessagesAdapterClickEventArgs args)
        {
            // Clearing VmUri right away makes the play, skip and seek handlers ignore input while
            // the new message downloads.
            TogglePlayerAvailability(false);
            VmUri = null;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                VoicemailService.Voicemail_GetMessageMp3_1(MainApplication.CurrentUserInfo.AccountNumber, MainApplication.Shared.SelectedVoicemailBoxId, VoicemailMessages[args.Position].Id,
                mp3 =>
                {
                    // The cache file is named after the message Id, so a message fetched before
                    // reuses its file. The bytes are written only when the file is missing or
                    // zero-length.
                    var fileName = Path.Combine(this.CacheDir.AbsolutePath, $"{VoicemailMessages[args.Position].Id}.mp3");

                    if (!System.IO.File.Exists(fileName) || new FileInfo(fileName).Length == 0)
                    {
                        System.IO.File.WriteAllBytes(fileName, mp3);
                    }

                    // VmUri is set on the UI thread together with the highlighted row, just before
                    // the player is created, so both always name the same message.
                    RunOnUiThread(() =>
                    {
                        VmUri = Android.Net.Uri.Parse(fileName);
                        RVMessagesAdapter.SelectedPosition = args.Position;
                        RVMessagesAdapter.NotifyDataSetChanged();

                        // Enabling first calls Stop on the previous Player, so the old message
                        // halts before it is released and replaced.
                        TogglePlayerAvailability(true);
                        Player?.Release();
                        Player = MediaPlayer.Create(this, VmUri);
                        // Max is the duration in milliseconds, matching the CurrentPosition values
                        // ProgressUpdate assigns to Progress.
                        VMSeekBar.Max = Player.Duration;
                        VMSeekBar.Progress = 0;
                        LblCurrentTime.Text = "0:00";
                        LblTotalTime.Text = Input.ConvertMillisecondsToMinutesAndSeconds(Player.Duration);
                    });
                },
                e =>
                {
                    MainApplication.DisplayOKDialog("Error", "Unable to load this voicemail message. Please try again later.", this);
                }).Wait();
            });
        }

        /// <summary>
        /// Asks for confirmation, then deletes the tapped message on a background task. Any reply,
        /// including null, disables the player, clears the highlight and reloads the list; an error
        /// shows a dialog instead.
        /// </summary>
        protected void DeleteMessage(object sender, VMMessagesAdapterClickEventArgs args)
        {
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to delete this voicemail message?", this, () =>
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    VoicemailService.Voicemail_DeleteMessage_1(MainApplication.CurrentUserInfo.AccountNumber, MainApplication.Shared.SelectedVoicemailBoxId, VoicemailMessages[args.Position].Id,
                    response =>
                    {
                       RunOnUiThread(() =>
                       {
                           System.Console.Write(response);
                           TogglePlayerAvailability(false);
                           // -1 clears the row highlight, because no message is loaded after the
                           // player has been disabled.
                           RVMessagesAdapter.SelectedPosition = -1;
                           LoadVoicemailData();
                       });

                    },
                    er =>
                    {
                        MainApplication.DisplayOKDialog("Error", "Unable to delete this voicemail message. Please try again later.", this);
                    }).Wait();
                });
            });
        }

    }
}
