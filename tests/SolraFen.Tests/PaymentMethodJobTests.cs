using System.Linq;
using System.Text.RegularExpressions;
using Device;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Payment methods (with the card-scan screen) and paperless billing, on the device against the API stand-in.</summary>
    [Collection("Device")]
    public class PaymentMethodJobTests
    {
        // Opens the side menu (the toolbar button) and taps an entry by its title.
        static string Open(Phone phone, string title)
        {
            var screen = phone.Run("menu home");
            // Matches the "[n]  id  TextView  "title"" line of the menu screen and takes n. Single
            // throws when the title appears zero times or several times, so the test fails there
            // instead of tapping the wrong entry.
            var index = Regex.Matches(screen, @"\[(\d+)\]\s+\S+\s+TextView\s+""" + title + @"""").Cast<Match>().Single().Groups[1].Value;
            return phone.Run("tap homefi_side_menu_items " + index);
        }

        [Fact]
        public void PaymentMethodsAreListedChangedRemovedAndAddedTypedScannedOrAsABankAccount()
        {
            var phone = DeviceSession.SignIn("mockuser10", "Northwind-10");
            var list = Open(phone, "Manage Payment Methods");
            Assert.Contains("tvPaymentMethod  TextView  \"American Express ending in 0005\"", list);
            Assert.Contains("expYear  Spinner  \"2027\"", list);

            phone.Run("tap manage_mop_btn_add_mop");
            phone.Run("pick PaymentMethodSpinner 2");
            phone.Run("type CreditCardNumber 1234");
            // Four digits fail the card check, so Add answers with the validation dialog and
            // nothing is added.
            Assert.Contains("dialog_message  TextView  \"Please enter a valid Visa, MasterCard, American Express or Discover card number.\"", phone.Run("tap BtnAdd"));
            phone.Run("tap dialog_actions_confirm_button");
            Assert.StartsWith("== CardIOActivity", phone.Run("tap BtnCreditCardScan"));
            // The card-scan screen takes number and expiry as typed. On scan, the form receives
            // the number without spaces and the expiry split in two: 08/29 becomes month 08 and
            // year 2029.
            phone.Run("type cardio_number 5555 5555 5555 4444");
            phone.Run("type cardio_expiry 08/29");
            var form = phone.Run("tap cardio_scan");
            Assert.Contains("CreditCardNumber  EditText  \"5555555555554444\"", form);
            Assert.Contains("ExpMonthSpinner  Spinner  \"08\"", form);
            Assert.Contains("ExpYearSpinner  Spinner  \"2029\"", form);
            Assert.Contains("dialog_message  TextView  \"Payment method added.\"", phone.Run("tap BtnAdd"));
            phone.Run("tap dialog_actions_confirm_button");

            phone.Run("tap manage_mop_btn_add_mop");
            phone.Run("pick PaymentMethodSpinner 1");
            phone.Run("type AccountLabel Credit union");
            phone.Run("type RoutingNumber 021000021");
            // The routing confirmation differs from the routing number in two digits, so the first
            // Add must fail with "does not match". The steps after it retype the confirmation, and
            // Add then succeeds.
            phone.Run("type RoutingNumberConfirm 021000012");
            phone.Run("type AccountNumber 000123456789");
            phone.Run("type AccountNumberConfirm 000123456789");
            phone.Run("pick AccountTypeSpinner 1");
            Assert.Contains("does not match", phone.Run("tap BtnAdd"));
            phone.Run("tap dialog_actions_confirm_button");
            phone.Run("type RoutingNumberConfirm 021000021");
            phone.Run("tap BtnAdd");
            list = phone.Run("tap dialog_actions_confirm_button");
            // New methods are listed by their last four digits: the card ending 4444, and the bank
            // account labelled Credit union ending 6789, the tail of 000123456789.
            Assert.Contains("[1]\n    tvPaymentMethod  TextView  \"MasterCard ending in 4444\"", list);
            Assert.Contains("[2]\n    tvPaymentMethod  TextView  \"Credit union ending in 6789\"", list);

            list = phone.Run("pick expYear 3");
            // Index 3 of the expiry year spinner is this year plus 3, so index 0 is the current
            // year, which the check below relies on.
            Assert.Contains("expYear  Spinner  \"" + (System.DateTime.Now.Year + 3) + "\"", list);
            phone.Run("pick expMonth 0");
            // January of this year has passed unless it is January: the refusal shows.
            Assert.Equal(System.DateTime.Today.Month > 1, phone.Run("pick expYear 0").Contains("\"Please enter an expiration date that has not passed.\""));
            phone.Run("tap dialog_actions_confirm_button");
            // constraintLayout11 in row 2 is the Remove control of the bank account just added.
            // Confirming the removal leaves 2 items.
            Assert.Contains("Are you sure you want to remove this payment method?", phone.Run("tap manage_mop_list_mop 2 constraintLayout11"));
            list = phone.Run("tap dialog_actions_confirm_button");
            Assert.Contains("manage_mop_list_mop  RecyclerView  2 items", list);
            Assert.DoesNotContain("Credit union", list);
            phone.Quit();

            // The AutoPay method shows a label in place of Remove.
            phone = DeviceSession.SignIn("mockuser04", "Northwind-04");
            list = Open(phone, "Manage Payment Methods");
            Assert.Contains("lblRemoveAutoPay  TextView  \"Used for AutoPay\"", list);
            Assert.DoesNotContain("constraintLayout11", list);
            phone.Quit();
        }

        [Fact]
        public void PaperlessEnrollsAfterTheTermsTakesPendingEmailsKeepsOneVerifiedAndUnenrolls()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            Assert.Contains("btnEnroll  Button  \"Enroll\"", Open(phone, "Manage Paperless Billing"));
            Assert.Contains("btnTOSEnroll  Button  \"Accept and Enroll\"", phone.Run("tap btnEnroll"));
            phone.Run("type etAddEmail not-an-email");
            // An address that isn't valid only sets the warning. A valid one is added to the list,
            // marked pending.
            Assert.Contains("txtAddEmailWarning  TextView  \"Please enter a valid email address.\"", phone.Run("tap btnAddEmail"));
            phone.Run("type etAddEmail jane@work.example.com");
            Assert.Contains("PaperEmRVTxtEmail  TextView  \"jane@work.example.com\"\n    PaperEmRVPending", phone.Run("tap btnAddEmail"));
            Assert.Contains("txtYouAreEnrolled  TextView  \"You are enrolled in Paperless Billing.\"", phone.Run("tap btnTOSEnroll"));
            // While enrolled, removing the only verified address is refused. The cancel that
            // follows unenrolls after a confirmation, and the Enroll button comes back.
            Assert.Contains("You must have at least 1 verified email address.", phone.Run("tap rvEmail 0 PaperEmBtnRemove"));
            phone.Run("tap dialog_actions_confirm_button");
            Assert.Contains("Are you sure you want to cancel?", phone.Run("tap btnCancel"));
            Assert.Contains("btnEnroll  Button  \"Enroll\"", phone.Run("tap dialog_actions_confirm_button"));
            phone.Quit();

            phone = DeviceSession.SignIn("mockuser09", "Northwind-09");
            Assert.Contains("rvEmail  RecyclerView  2 items", Open(phone, "Manage Paperless Billing"));
            // mockuser09 starts with two addresses, so removing the second is allowed and the list
            // drops to one.
            var screen = phone.Run("tap rvEmail 1 PaperEmBtnRemove");
            Assert.Contains("rvEmail  RecyclerView  1 items", screen);
            Assert.DoesNotContain("mei.bills@example.com", screen);

            // With the network down the loads say so and the screen still draws.
            phone.Run("back");
            System.Environment.SetEnvironmentVariable("SOLRAFEN_API_URL", "http://127.0.0.1:1");
            Assert.Contains("dialog_message  TextView  \"", Open(phone, "Manage Paperless Billing"));
            // After the error dialog is dismissed, the screen still draws its static text.
            Assert.Contains("Questions? Call Northwind Cable", phone.Run("tap dialog_actions_confirm_button"));
            phone.Quit();
        }
    }
}
