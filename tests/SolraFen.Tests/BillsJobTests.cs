/*
 * These tests cover bills and payments: the current bill, bill history, one-time and scheduled
 * payments, and AutoPay, each driven through the screen commands of a signed-in phone. Expected
 * dates are built from DateTime.Today, so the assertions follow the day the tests run. Expected
 * amounts come from the mock accounts' balances and from arithmetic on the payments the tests
 * make, such as a balance that drops by the amount just paid.
 */
using System;
using System.Globalization;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Current bill, bill history, one-time payment, scheduled payments and AutoPay on the device against the in-process API stand-in.</summary>
    [Collection("Device")]
    public class BillsJobTests
    {
        /// <summary>
        /// Two-digit-year format, used by the bill's "applied on" line; the payment confirmation
        /// prints a four-digit year instead.
        /// </summary>
        static string Today => DateTime.Today.ToString("MM/dd/yy");

        [Fact]
        public void CurrentBillShowsBalancesAndListsAndHandsThePdfToTheViewerOrSaysThereAreNoBills()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            var bill = phone.Run("menu action_overview");
            // Balances are checked only for a leading "$", because their amounts differ by account
            // and by date.
            foreach (var text in new[] { "TextView  \"Current Bill\"", "LblTotalBalance  TextView  \"$", "LblCurrentBalanceDue  AppCompatTextView  \"$", " due on ", "col1  TextView  \"$20.00 to Visa ending in 1111\"", "RVSchedPayment  RecyclerView  1 items", "col1  TextView  \"Basic Plus TV\"" })
            {
                Assert.Contains(text, bill);
            }
            // The PDF's file name carries the first day of the current month as yyyyMMdd, and the
            // bill is handed out through a content URI with type application/pdf.
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).ToString("yyyyMMdd");
            Assert.Contains("outside app: android.intent.action.VIEW content://com.sydalin.mysolrafen.fileprovider/Bill-" + first + ".pdf application/pdf", phone.Run("tap BtnDownloadBill"));

            // mockuser07 has no balance and no bills, so the same screen shows the empty texts and
            // the download opens a dialog instead.
            phone = DeviceSession.SignIn("mockuser07", "Northwind-07");
            Assert.Contains("LblCurrentBalanceDue  AppCompatTextView  \"No current balance due.\"", phone.Run("menu action_overview"));
            Assert.Contains("dialog_message  TextView  \"You have no bills.\"", phone.Run("tap BtnDownloadBill"));
        }

        [Fact]
        public void AmountsStayInDollarsOnAPhoneSetToAnotherLocale()
        {
            var phone = DeviceSession.SignIn("mockuser14", "Northwind-14");
            // The phone's locale becomes the UK's, on its UI thread and the others.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("en-GB");
            ((Android.App.ActivityThread)Android.App.Instrumentation.Current).Send(() => CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture);
            try
            {
                // Under en-GB, currency formatting would give "£", so a leading "$" shows that
                // amounts are formatted as dollars whatever the phone's locale is.
                Assert.Contains("LblTotalBalance  TextView  \"$", phone.Run("menu action_overview"));
                Assert.Contains("Home_LblHomeBalanceDue  TextView  \"$", phone.Run("menu action_home"));
                phone.Run("menu home");
                Assert.Contains("txtPaymentAmount  TextView  \"$", phone.Run("tap homefi_side_menu_items 5"));
            }
            finally
            {
                // Puts back en-US as the default for new threads so later tests format as before.
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("en-US");
            }
        }

        [Fact]
        public void BillHistoryListsPastBillsAndATapShowsThatBillsPaymentsAndItsPdf()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            phone.Run("menu action_overview");
            var history = phone.Run("tap dashboard_tabs 1");
            Assert.Contains("RVPaymentHistory  RecyclerView  3 items", history);
            Assert.Contains("cellLblBillHistoryCol2  TextView  \"$129.98\"", history);
            // Opens the details of bill row 1, whose total of $129.98 also appears in the list.
            var details = phone.Run("tap RVPaymentHistory 1 cellBtnBillHistoryDetails");
            Assert.StartsWith("== PaymentDetailsActivity", details);
            Assert.Contains("LblBillTotal  AppCompatTextView  \"$129.98\"", details);
            Assert.Contains("lblPDPaymentMethodValue  TextView  \"Visa ending in 1111\"", details);
            Assert.Contains("lblPDAutoPayValue  TextView  \"No\"", details);
            Assert.Contains("application/pdf", phone.Run("tap BtnDownloadBill"));
        }

        [Fact]
        public void OneTimePaymentChecksAmountAndMethodThenPaysAndTheBillShowsIt()
        {
            var phone = DeviceSession.SignIn("mockuser10", "Northwind-10");
            phone.Run("menu action_overview");
            Assert.StartsWith("== PaymentEntryActivity", phone.Run("tap BtnMakeAPayment"));
            phone.Run("type paymentAmount 1.99");
            // 1.99 is refused by the minimum-amount check before the payment method is looked at.
            Assert.Contains("\"Payment must be greater than $2.00.\"", phone.Run("tap btnNext"));
            phone.Run("tap dialog_actions_confirm_button");
            phone.Run("type paymentAmount 20.5");
            // 20.5 passes the amount check, but no method has been picked yet.
            Assert.Contains("\"Please select a payment method.\"", phone.Run("tap btnNext"));
            phone.Run("tap dialog_actions_confirm_button");
            // Method index 1 is the American Express card ending in 0005, as the review screen
            // shows below.
            phone.Run("pick paymentMethods 1");
            Assert.Contains("-- DatePickerFragment", phone.Run("tap paymentDate"));
            // Yesterday is outside the date picker's range, so the date is entered again as today.
            Assert.Contains("out of the picker's range", phone.Run("type date " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")));
            phone.Run("type date " + DateTime.Today.ToString("yyyy-MM-dd"));
            var review = phone.Run("tap btnNext");
            Assert.Contains("review_amount  TextView  \"$20.50\"", review);
            Assert.Contains("payment_method_nickname  TextView  \"American Express ending in 0005\"", review);
            // Two taps on Submit before the reply send one payment.
            var submit = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.FindViewById<Android.Views.View>(Droid.Resource.Id.payment_review_submit_button);
            submit.PerformClick();
            submit.PerformClick();
            // "show" only dumps the current screen without acting on it.
            var confirm = phone.Run("show");
            Assert.Contains("\"$20.50 will be charged to your American Express ending in 0005 on " + DateTime.Today.ToString("MM/dd/yyyy") + ".\"", confirm);
            Assert.Contains("Your reference code is AUTH", confirm);
            var bill = phone.Run("tap payment_confirm_dashboard_button");
            // The bill's total goes from $49.99 to $29.49: 49.99 − 20.50 = 29.49. The payment also
            // appears as a "-$20.50" line.
            Assert.Contains("LblTotalBalance  TextView  \"$29.49\"", bill);
            Assert.Contains("\"$20.50 applied on " + Today + "\"", bill);
            Assert.Contains("col3  TextView  \"-$20.50\"", bill);
            phone.Run("tap dashboard_tabs 1");
            // The newest payment is row 0 of the history.
            Assert.Contains("lblPDAmountValue  TextView  \"$20.50\"", phone.Run("tap RVPaymentHistory 0"));
        }

        [Fact]
        public void ScheduledPaymentsShowCountAndTotalRemoveOneAfterConfirmingAndScheduleANewOne()
        {
            var phone = DeviceSession.SignIn("mockuser14", "Northwind-14");
            phone.Run("menu home");
            // Two scheduled payments total $169.97. Removing row 0 leaves $89.97, so that payment
            // was $80.00.
            Assert.Contains("\"You have 2 payment(s) scheduled totaling $169.97.\"", phone.Run("tap homefi_side_menu_items 5"));
            Assert.Contains("\"Are you sure you want to remove this payment?\"", phone.Run("tap RVScheduledPayments 0 cmdRemove"));
            var list = phone.Run("tap dialog_actions_confirm_button");
            Assert.Contains("\"You have 1 payment(s) scheduled totaling $89.97.\"", list);
            Assert.DoesNotContain("SP1401", list);
            Assert.StartsWith("== PaymentEntryActivity", phone.Run("tap btnSchedeuleAPayment"));
            phone.Run("type paymentAmount 40");
            phone.Run("pick paymentMethods 1");
            phone.Run("tap paymentDate");
            // Twenty days ahead lies within the picker's range; adding $40.00 brings the total to
            // 89.97 + 40.00 = 129.97.
            var date = DateTime.Today.AddDays(20);
            phone.Run("type date " + date.ToString("yyyy-MM-dd"));
            phone.Run("tap btnNext");
            phone.Run("tap payment_review_submit_button");
            phone.Run("tap payment_confirm_dashboard_button");
            phone.Run("menu home");
            list = phone.Run("tap homefi_side_menu_items 5");
            Assert.Contains("\"You have 2 payment(s) scheduled totaling $129.97.\"", list);
            Assert.Contains("txtScheduledDate  TextView  \"" + date.ToString("MM/dd/yy") + "\"", list);
        }

        [Fact]
        public void AutoPayAsksForTheBalanceFirstThenEnrollsChangesAndRemovesTheMethod()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            phone.Run("menu home");
            // mockuser01 has a balance, so AutoPay first offers to pay it, and that button opens
            // payment entry.
            Assert.Contains("\"You currently have a balance of $", phone.Run("tap homefi_side_menu_items 4"));
            Assert.StartsWith("== PaymentEntryActivity", phone.Run("tap manage_method_makepayment_button"));

            phone = DeviceSession.SignIn("mockuser07", "Northwind-07");
            phone.Run("menu home");
            // mockuser07 has no balance; the enroll button stays hidden until a method is picked
            // from the spinner.
            Assert.DoesNotContain("manage_method_enroll_button", phone.Run("tap homefi_side_menu_items 4"));
            Assert.Contains("manage_method_enroll_button  Button  \"ENROLL\"", phone.Run("pick manage_method_selectmethod_spinner 1"));
            phone.Run("tap manage_method_enroll_button");
            // After the confirmation the screen shows the enrolled account ending in 7007, and the
            // button reads UPDATE.
            var enrolled = phone.Run("tap dialog_actions_confirm_button");
            Assert.Contains("manage_method_active_card_label  TextView  \"Account ending in 7007\"", enrolled);
            Assert.Contains("\"UPDATE\"", enrolled);
            // Picking index 2 and confirming switches AutoPay to the account ending in 7070.
            phone.Run("pick manage_method_selectmethod_spinner 2");
            phone.Run("tap manage_method_enroll_button");
            Assert.Contains("\"Account ending in 7070\"", phone.Run("tap dialog_actions_confirm_button"));
            phone.Run("pick manage_method_selectmethod_spinner 0");
            // Index 0 is the placeholder entry and is refused.
            Assert.Contains("\"You must select a payment method to enroll in AutoPay.\"", phone.Run("tap manage_method_enroll_button"));
            phone.Run("tap dialog_actions_confirm_button");
            Assert.Contains("\"Are you sure you want to cancel Autopay?\"", phone.Run("tap manage_method_remove_button"));
            // Removing AutoPay after the confirmation returns to the method selection, with the
            // enrolled layout gone.
            var removed = phone.Run("tap dialog_actions_confirm_button");
            Assert.Contains("\"Select Payment Method\"", removed);
            Assert.DoesNotContain("manage_method_layout_enrolled", removed);
        }
    }
}
