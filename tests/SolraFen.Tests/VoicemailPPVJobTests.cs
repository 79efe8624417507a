/*
 * Runs device-level tests of the voicemail and pay-per-view screens against a local provider API
 * server. xUnit creates a new instance for each test. InitializeAsync starts the server and sets
 * SOLRAFEN_API_URL, SignIn boots a phone in a new temp directory and logs in, and each step then
 * drives the UI through Phone.Run, whose returned screen text the assertions match. DisposeAsync
 * quits the phone, stops the server and restores SOLRAFEN_DATA_DIR.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Device;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Voicemail and pay-per-view: signed in on the device against the API stand-in.</summary>
    [Collection("Device")]
    public class VoicemailPPVJobTests : IAsyncLifetime
    {
        WebApplication api;
        Phone phone;
        /// <summary>
        /// Holds SOLRAFEN_DATA_DIR from before the test so DisposeAsync can put it back.
        /// Environment variables are process-wide, and the Device collection keeps these tests from
        /// running in parallel.
        /// </summary>
        string savedData;

        public async Task InitializeAsync()
        {
            savedData = Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR");
            string url;
            (api, url) = await ProviderApi.Server.Start();
            // Each test gets its own server and URL, because InitializeAsync runs once per test
            // instance.
            Environment.SetEnvironmentVariable("SOLRAFEN_API_URL", url);
        }

        public async Task DisposeAsync()
        {
            // Null-conditional because a test can fail before SignIn has booted a phone.
            phone?.Quit();
            await api.DisposeAsync();
            Environment.SetEnvironmentVariable("SOLRAFEN_DATA_DIR", savedData);
        }

        string SignIn(string user)
        {
            // A GUID in "N" format (32 hex digits, no hyphens) gives every boot its own data
            // directory path, so sign-in and message state do not carry over between tests.
            phone = Phone.Boot(Path.Combine(Path.GetTempPath(), "solrafen-vmppv-" + Guid.NewGuid().ToString("N")));
            phone.Run("tap btnLogIn");
            phone.Run("type loginUsername " + user);
            // The password suffix is the user name after its first eight characters, e.g. "05" for
            // mockuser05. A name shorter than eight characters makes Substring throw.
            phone.Run("type loginPassword Northwind-" + user.Substring(8));
            // Returns the screen text after login. The tests ignore it and run their own next
            // steps.
            return phone.Run("tap loginLoginButton");
        }

        [Fact]
        public void VoicemailBoxesMessagesPlayerDeleteAndSettings()
        {
            SignIn("mockuser05");
            phone.Run("menu home");
            // Side-menu item 10 opens the voicemail box list.
            var boxes = phone.Run("tap homefi_side_menu_items 10");
            Assert.StartsWith("== VoicemailIndexActivity", boxes);
            Assert.Contains("lblPhoneNumber  TextView  \"1-570-555-0507 (1 unread) >\"", boxes);
            Assert.Contains("lblNoMsgs  TextView  \"There are no messages in this mailbox.\"", phone.Run("tap RVVmIndex 0"));
            phone.Run("back");
            // Box 0 shows the empty-mailbox text. Box 1 lists a 12-second message whose Play
            // button stays disabled until the message is loaded.
            var messages = phone.Run("tap RVVmIndex 1");
            Assert.Contains("txtPhoneNumber  TextView  \"1-570-555-0111\"", messages);
            Assert.Contains("txtMsgLength  TextView  \"0:12\"", messages);
            Assert.Contains("btnPlay  Button  \"\"  disabled", messages);

            var loaded = phone.Run("tap RVVmMessages 0 btnLoad");
            // The seek bar counts milliseconds: a total of 12024 shows as 0:12, and seeking to
            // 6000 shows 0:06.
            Assert.Contains("vmSeekbar  SeekBar  0 of 12024", loaded);
            Assert.Contains("lblTotalTime  AppCompatTextView  \"0:12\"", loaded);
            // Play toggles, so the first tap shows the pause icon and the second shows play again.
            Assert.Contains("imagePlay  AppCompatImageView  @drawable/pause", phone.Run("tap btnPlay"));
            Assert.Contains("imagePlay  AppCompatImageView  @drawable/play", phone.Run("tap btnPlay"));
            Assert.Contains("lblCurrentTime  AppCompatTextView  \"0:06\"", phone.Run("seek vmSeekbar 6000"));
            // Rewind returns the bar to 0, and tapping forward from there shows 0:10.
            Assert.Contains("vmSeekbar  SeekBar  0 of 12024", phone.Run("tap btnRewind"));
            Assert.Contains("lblCurrentTime  AppCompatTextView  \"0:10\"", phone.Run("tap btnFowards"));

            // Backing out of the confirmation keeps the message.
            Assert.Contains("dialog_message  TextView  \"Are you sure you want to delete this voicemail message?\"", phone.Run("tap RVVmMessages 0 btnDelete"));
            Assert.Contains("RVVmMessages  RecyclerView  1 items", phone.Run("back"));
            var settings = phone.Run("tap btnGoToSettings");
            Assert.Contains("VMSettingsLblPhonebox  TextView  \"1-570-555-0507\"", settings);
            Assert.Contains("VMSettingsLblNoAnswerValue  TextView  \"Voicemail\"", settings);
            // Editing settings leaves the app, and the device reports a VIEW intent for a features
            // URL that carries the account number.
            Assert.Contains("outside app: android.intent.action.VIEW https://voicemail.provider.example/features?account=1000005", phone.Run("tap BtnEditSettings"));
            phone.Run("back");
            phone.Run("tap RVVmMessages 0 btnDelete");
            // Confirming the delete removes the only message and leaves the empty-mailbox text.
            Assert.Contains("lblNoMsgs  TextView", phone.Run("tap dialog_actions_confirm_button"));
        }

        [Fact]
        public void PhoneTileWithOneBoxOpensItsMessages()
        {
            SignIn("mockuser21");
            // The phone tile opens the messages screen directly rather than the box list.
            var messages = phone.Run("tap Home_BtnPhone");
            Assert.StartsWith("== VoicemailMessagesActivity", messages);
            Assert.Contains("lblPhoneNumberTitle  TextView  \"1-717-555-2121\"", messages);
            Assert.Contains("RVVmMessages  RecyclerView  3 items", messages);
        }

        [Fact]
        public void PayPerViewOrderShowsUnderUpcomingAndASecondOrderIsRefused()
        {
            SignIn("mockuser18");
            var index = phone.Run("tap Home_BtnTV");
            Assert.Contains("RVUpcomingPPV  RecyclerView  1 items", index);
            Assert.Contains("RVAvailablePPV  RecyclerView  2 items", index);
            var details = phone.Run("tap RVAvailablePPV 0");
            Assert.Contains("ImgEventImage  ImageView  \"https://images.provider.example/ppv/e1.jpg\"", details);
            Assert.Contains("LblChannelDetails  TextView  \"HD (Channel 101) & SD (Channel 501)\"", details);
            // The order button stays absent until a showing time is picked.
            Assert.DoesNotContain("BtnOrder", details);
            phone.Run("pick PPVDetEventPicker 3");
            Assert.Contains("dialog_title  TextView  \"Confirm Order of:\"", phone.Run("tap BtnOrder"));
            var ordered = phone.Run("tap dialog_actions_confirm_button");
            // A confirmed order moves an event from available (2 to 1) to upcoming (1 to 2).
            Assert.Contains("RVUpcomingPPV  RecyclerView  2 items", ordered);
            Assert.Contains("ppv_up_channel  TextView  \"Channel 101 (HD)\"", ordered);
            Assert.Contains("RVAvailablePPV  RecyclerView  1 items", ordered);

            phone.Run("tap RVUpcomingPPV 0");
            phone.Run("pick PPVDetEventPicker 2");
            phone.Run("tap BtnOrder");
            // A second order, made from the first upcoming event at picker entry 2, is refused
            // with an error dialog. Confirming the dialog returns to the details screen.
            Assert.Contains("dialog_message  TextView  \"An error occurred ordering this event. Please pick a different time or try again later.\"", phone.Run("tap dialog_actions_confirm_button"));
            Assert.StartsWith("== PPVDetailsActivity", phone.Run("tap dialog_actions_confirm_button"));
        }
    }
}
