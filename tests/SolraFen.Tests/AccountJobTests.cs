/*
 * These tests sign in through DeviceSession and drive the account screens of the running app with
 * text commands ("menu", "tap", "type", "pick", "check", "finger", "back"), each returning a dump
 * of the screen. A dump starts with "== " and the activity's name, then lists one view per line as
 * id, view type, quoted text and on/off state, so the asserts match those exact strings. Each test
 * saves a change, leaves the screen, reopens it and reads the stored value back, and quits the
 * phone at the end. The "Device" collection, with test parallelization turned off, keeps these
 * tests from sharing the app's process-wide session at the same time.
 */
using Device;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>My account, password and fingerprint, sub-accounts, text alerts and equipment, on the device.</summary>
    [Collection("Device")]
    public class AccountJobTests
    {
        /// <summary>
        /// Sends the commands in order and fails on the first screen that contains "error:", so a
        /// broken step is reported where it happens and not at a later assert. Only the last screen
        /// is returned; with no commands the result is "".
        /// </summary>
        static string Run(Phone phone, params string[] lines)
        {
            var screen = "";
            foreach (var line in lines)
            {
                screen = phone.Run(line);
                Assert.DoesNotContain("error:", screen);
            }
            return screen;
        }

        [Fact]
        public void EditAccountSavesWhatChangedAndShowsItNextTime()
        {
            var phone = DeviceSession.SignIn("mockuser09", "Northwind-09");
            Assert.Contains("editAccount", Run(phone, "menu action_myaccount"));
            // The inputs mix valid and invalid values: the malformed email is expected to be
            // dropped, while the dashed phone number is expected to be kept as digits.
            Run(phone, "tap editAccount", "type txtAccountEmail not-an-email", "type txtAccountMobilePhone 717-555-0199", "pick spnSecurityQuestion2Options 3",
                "type txtSecurityQuestion2Answer Heat", "pick spnTVRatingOptions 5", "check swchAllowNsfw on");
            Assert.StartsWith("== DashboardActivity", Run(phone, "tap btnSaveChanges"));
            var edit = Run(phone, "tap editAccount");
            // The malformed email never reaches the form again, and "717-555-0199" comes back as
            // "7175550199", so the save strips the dashes.
            Assert.DoesNotContain("not-an-email", edit);
            Assert.Contains("txtAccountMobilePhone  EditText  \"7175550199\"", edit);
            // Picked spinner indexes come back as labels: question index 3 reads "What is your
            // favorite movie?" and rating index 5 reads "TVPG".
            Assert.Contains("spnSecurityQuestion2Options  Spinner  \"What is your favorite movie?\"", edit);
            Assert.Contains("txtSecurityQuestion2Answer  EditText  \"Heat\"", edit);
            Assert.Contains("spnTVRatingOptions  Spinner  \"TVPG\"", edit);
            Assert.Contains("swchAllowNsfw  Switch  \"Allow adult content\"  on", edit);
            // A refused change keeps the screen open; the placeholder rating keeps the stored one.
            Assert.Contains("Unable to save your account changes.", Run(phone, "pick spnTVRatingOptions 0", "type txtAccountHomePhone 555-01", "tap btnSaveChanges"));
            // Clearing the home phone, rather than leaving the partial "555-01", lets the same
            // save go through, so an empty home phone is accepted where a partial one is refused.
            Assert.StartsWith("== DashboardActivity", Run(phone, "tap dialog_actions_confirm_button", "type txtAccountHomePhone", "tap btnSaveChanges"));
            Assert.Contains("spnTVRatingOptions  Spinner  \"TVPG\"", Run(phone, "tap editAccount"));
            // Cancel only asks for confirmation here; the phone quits without answering the
            // dialog.
            Assert.Contains("Are you sure you want to cancel?", Run(phone, "tap btnCancelChanges"));
            phone.Quit();
        }

        [Fact]
        public void PasswordChangeSignsOutAndFingerprintTurnsOnAndOff()
        {
            var phone = DeviceSession.SignIn("mockuser10", "Northwind-10");
            // navigationMenu 1 opens the change-password form, and the two passwords differ on
            // purpose, so the first check to fail is the mismatch.
            Run(phone, "menu action_myaccount", "tap navigationMenu 1", "type tvChangePassword_NewPassword Northwind-70", "type tvChangePassword_ConfirmPassword Northwind-71");
            Assert.Contains("New Password entered does not match.", Run(phone, "tap btnChangePassword_Submit"));
            // The passwords now match but "short" is refused by the password rules, which is a
            // separate message from the mismatch.
            Run(phone, "tap dialog_actions_confirm_button", "type tvChangePassword_NewPassword short", "type tvChangePassword_ConfirmPassword short");
            Assert.Contains("Password does not meet the requirements.", Run(phone, "tap btnChangePassword_Submit"));

            // Turning fingerprint on first asks for the current password in dialog_input; a wrong
            // one is refused before any fingerprint is read.
            Run(phone, "tap dialog_actions_confirm_button", "check tvChangePassword_use_finger_print on", "type dialog_input wrong");
            Assert.Contains("Unable to verify password.", Run(phone, "tap dialog_actions_confirm_button"));
            Run(phone, "tap dialog_actions_confirm_button", "check tvChangePassword_use_finger_print on", "type dialog_input Northwind-10");
            // A failed finger read gives an error, and a good read on the same prompt then enables
            // fingerprint sign-in.
            Assert.Contains("Fingerprint not recognized.", Run(phone, "tap dialog_actions_confirm_button", "finger fail"));
            Assert.Contains("Fingerprint is now enabled.", Run(phone, "finger ok"));
            // Leaving and reopening the form shows the switch from the stored setting, so "on"
            // here proves the setting was saved.
            Run(phone, "tap dialog_actions_confirm_button", "back");
            Assert.Contains("tvChangePassword_use_finger_print  Switch  \"Use fingerprint to log in\"  on", Run(phone, "tap navigationMenu 1"));
            Run(phone, "check tvChangePassword_use_finger_print off", "back");
            Assert.Contains("use_finger_print  Switch  \"Use fingerprint to log in\"  off", Run(phone, "tap navigationMenu 1"));

            // The password goes to Northwind-70 and then back, so the account ends with
            // Northwind-10, the password the other tests sign in with for mockuser10.
            foreach (var (from, to) in new[] { ("Northwind-10", "Northwind-70"), ("Northwind-70", "Northwind-10") })
            {
                Run(phone, "type tvChangePassword_NewPassword " + to, "type tvChangePassword_ConfirmPassword " + to);
                Assert.Contains("Please login using your new password.", Run(phone, "tap btnChangePassword_Submit"));
                // After a change the app signs out; signing in with the old password ("from") must
                // open an error dialog rather than the dashboard.
                Assert.StartsWith("== LoginActivity", Run(phone, "tap dialog_actions_confirm_button", "type loginUsername mockuser10", "type loginPassword " + from));
                Assert.StartsWith("== DialogActivity", Run(phone, "tap loginLoginButton"));
                Run(phone, "tap dialog_actions_confirm_button", "type loginPassword " + to);
                Assert.StartsWith("== DashboardActivity", Run(phone, "tap loginLoginButton"));
                // Reopens the change-password form so the next pass of the loop starts on it.
                Run(phone, "menu action_myaccount", "tap navigationMenu 1");
            }
            phone.Quit();
        }

        [Fact]
        public void SubAccountIsCreatedEditedAndRemoved()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            // "mockuser01kid" is already taken, so the first Add is refused before the free
            // username "maxdoe" is tried.
            Run(phone, "menu action_myaccount", "tap navigationMenu 0", "type create_sub_account_username mockuser01kid", "type create_sub_account_first_name Max",
                "type create_sub_account_last_name Doe", "type create_sub_account_email max@example.com");
            Assert.Contains("That username is already in use.", Run(phone, "tap btnAdd"));
            Run(phone, "tap dialog_actions_confirm_button", "type create_sub_account_username maxdoe", "pick create_sub_account_tv_ratings_spinner 3", "check create_sub_account_allow_unrated_switch on");
            // The new sub-account is item [1] of the list, after the one the account already had.
            Assert.Contains("[1]\n    layout_subaccount_container  LinearLayout\n    text_subaccount_name  TextView  \"Max Doe\"", Run(phone, "tap btnAdd"));

            var edit = Run(phone, "tap subAccounts 1 btn_subaccount_edit");
            // Edit shows the parental controls set when the account was made: rating index 3 reads
            // "TVY7", and unrated content is on.
            Assert.Contains("parentalcontrols_tvratings_spinner  Spinner  \"TVY7\"", edit);
            Assert.Contains("parentalcontrols_allowunrated_switch  Switch  \"Allow unrated content\"  on", edit);
            Assert.Contains("Please enter a valid email address.", Run(phone, "type edit_subaccount_email_value max-at-home", "tap edit_subaccount_update_button"));
            // Movie rating index 4 is saved and reads "PG-13" when the screen is reopened.
            Run(phone, "tap dialog_actions_confirm_button", "type edit_subaccount_email_value maxd@example.com", "pick parentalcontrols_movieratings_spinner 4", "tap edit_subaccount_update_button");
            edit = Run(phone, "tap subAccounts 1 btn_subaccount_edit");
            Assert.Contains("edit_subaccount_email_value  EditText  \"maxd@example.com\"", edit);
            Assert.Contains("parentalcontrols_movieratings_spinner  Spinner  \"PG-13\"", edit);

            Assert.Contains("Are you sure you want to remove this sub account?", Run(phone, "back", "tap subAccounts 1 btn_subaccount_remove"));
            // Removal takes two dialogs: the confirmation, then a notice that deletion is in
            // progress. Dismissing the notice shows the list back at one item.
            Assert.Contains("Sub-Account deletion in progress.", Run(phone, "tap dialog_actions_confirm_button"));
            var list = Run(phone, "tap dialog_actions_confirm_button");
            Assert.Contains("subAccounts  RecyclerView  1 items", list);
            Assert.DoesNotContain("Max Doe", list);
            phone.Quit();
        }

        [Fact]
        public void TextAlertPhoneAndSwitchesAreSaved()
        {
            var phone = DeviceSession.SignIn("mockuser08", "Northwind-08");
            Run(phone, "menu action_myaccount", "tap navigationMenu 2");
            // A partial mobile number makes the whole update fail, switches included.
            Assert.Contains("Unable to save text alert settings.", Run(phone, "type MobilePhone 555-01", "tap BtnUpdate"));
            // Rows 1 and 3 are toggled on. The dump prints each row's label just above its switch,
            // which is how the checks below pair each label with an "on" switch.
            Run(phone, "tap dialog_actions_confirm_button", "type MobilePhone 717-555-0188", "tap TextAlertsRecycler 1 switch_text_option", "tap TextAlertsRecycler 3 switch_text_option");
            Assert.StartsWith("== DashboardActivity", Run(phone, "tap BtnUpdate"));
            var alerts = Run(phone, "tap navigationMenu 2");
            Assert.Contains("MobilePhone  EditText  \"7175550188\"", alerts);
            Assert.Contains("\"Payment received\"\n    switch_text_option  Switch  \"\"  on", alerts);
            Assert.Contains("\"Service outage updates\"\n    switch_text_option  Switch  \"\"  on", alerts);
            phone.Quit();
        }

        [Fact]
        public void EquipmentIsListedAndRestartedAfterTheConfirmation()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            // Side menu item 3 opens the equipment list, which has three devices for mockuser01.
            var list = Run(phone, "menu home", "tap homefi_side_menu_items 3");
            Assert.Contains("rvMyEquipment  RecyclerView  3 items", list);
            Assert.Contains("lblMyEQItemValue  TextView  \"HD Set-Top Box\"", list);
            Assert.Contains("txtMyEQLocationEditText  TextView  \"Bedroom\"", list);
            Assert.Contains("Are you sure you want to restart your devices?", Run(phone, "tap btnReactivateBox"));
            // Cancelling the restart dialog keeps the equipment screen open and sends nothing.
            Assert.StartsWith("== MyEquipmentActivity", Run(phone, "tap dialog_actions_cancel_button"));
            Assert.Contains("Your devices are being reset.", Run(phone, "tap btnReactivateBox", "tap dialog_actions_confirm_button"));
            phone.Quit();

            // mockuser11 is a customer whose reset the server refuses, so the same steps end in
            // the failure message.
            phone = DeviceSession.SignIn("mockuser11", "Northwind-11");
            Assert.Contains("Unable to reset your devices.", Run(phone, "menu home", "tap homefi_side_menu_items 3", "tap btnReactivateBox", "tap dialog_actions_confirm_button"));
            phone.Quit();
        }
    }
}
