using System;
using System.Globalization;
using System.Linq;
using Device;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Internet service and speed upgrade, data usage and Secure Plus on the device against the in-process API stand-in.</summary>
    [Collection("Device")]
    public class InternetJobTests
    {
        /// <summary>
        /// Signs in and opens the side menu from the dashboard, so each caller can tap a
        /// homefi_side_menu_items entry next. Index 2 is the entry these tests use for the internet
        /// service screen.
        /// </summary>
        static Phone Internet(string user, string password)
        {
            var phone = DeviceSession.SignIn(user, password);
            phone.Run("menu home");
            return phone;
        }

        [Fact]
        public void InternetServiceShowsPlanPriceKeyAndOffersOrTheReason()
        {
            var phone = Internet("mockuser01", "Northwind-01");
            var screen = phone.Run("tap homefi_side_menu_items 2");
            Assert.Contains("internet_service_current_plan_text  TextView  \"Up to 100Mbps Download\\n10Mbps Upload\"", screen);
            Assert.Contains("\"$59.99/month\"", screen);
            Assert.Contains("internet_service_fsecure_license_text  TextView  \"FS7K-2QPL-88ZD-M4TX\"", screen);
            Assert.Contains("internet_service_recycler  RecyclerView  2 items", screen);
            Assert.Contains("tvMessage  TextView  \"Gig service needs a technician visit.\"", screen);
            // The order message does not open a screen in the app: it hands a tel: VIEW intent to
            // an outside app.
            Assert.Contains("outside app: android.intent.action.VIEW tel:18005550100", phone.Run("tap internet_service_order_message"));
            phone.Quit();

            screen = Internet("mockuser08", "Northwind-08").Run("tap homefi_side_menu_items 2");
            Assert.Contains("\"Service changes are unavailable at this time. Reason: Internet equipment cannot be found.\"", screen);
            Assert.DoesNotContain("internet_service_data_usage_button", screen);
        }

        [Fact]
        public void InternetWithoutEquipmentShowsTheRateTable()
        {
            // Without equipment, the screen falls back to the rate table in place of the service
            // error layout.
            var screen = Internet("mockuser07", "Northwind-07").Run("tap homefi_side_menu_items 2");
            Assert.Contains("internet_rates_recycler  RecyclerView  4 items", screen);
            Assert.Contains("tvServiceDescription  TextView  \"200 Mbps/20 Mbps\"", screen);
            Assert.DoesNotContain("internet_service_service_error_layout", screen);
        }

        [Fact]
        public void SpeedUpgradeOrdersTheNewPlanAndRestartsTheEquipment()
        {
            var phone = Internet("mockuser10", "Northwind-10");
            var offers = phone.Run("tap homefi_side_menu_items 2");
            Assert.Contains("internet_service_recycler  RecyclerView  3 items", offers);
            // Offer 0 leads to a phone call and offer 1 to the in-app upgrade screen. These
            // indexes rely on the order of the recycler items.
            Assert.Contains("outside app: android.intent.action.VIEW tel:18005550100", phone.Run("tap internet_service_recycler 0 btnOrderNow"));
            var upgrade = phone.Run("tap internet_service_recycler 1 btnOrderNow");
            Assert.Contains("CurrentPlanDescription  TextView  \"50 Mbps / 5 Mbps\"", upgrade);
            Assert.Contains("NewPlanDescription  TextView  \"200 Mbps / 20 Mbps\"", upgrade);
            Assert.Contains("BalanceChange  TextView  \"+$30.00\"", upgrade);
            // Ordering takes two confirmations: the first asks the user to be sure, the second
            // warns of the equipment restart. Only after the second does the app return to the
            // service screen with the new plan and price.
            Assert.Contains("\"Are you sure you want to upgrade your internet speed?\"", phone.Run("tap BtnOrderNow"));
            Assert.Contains("\"Just a heads up we need to restart all of your equipment so things will be down for a few minutes.\"", phone.Run("tap dialog_actions_confirm_button"));
            var service = phone.Run("tap dialog_actions_confirm_button");
            Assert.StartsWith("== InternetServiceActivity", service);
            Assert.Contains("\"Up to 200Mbps Download\\n20Mbps Upload\"", service);
            Assert.Contains("\"$79.99/month\"", service);
        }

        [Fact]
        public void DataUsageShowsUsedLimitRemainingAndTheMonthlyChart()
        {
            var phone = Internet("mockuser01", "Northwind-01");
            phone.Run("tap homefi_side_menu_items 2");
            var usage = phone.Run("tap internet_service_data_usage_button");
            Assert.Contains("textViewMac  TextView  \"02:A0:C9:E1:B0:01\"", usage);
            Assert.Contains("textViewUsedData  AppCompatTextView  \"188.4 GB\"", usage);
            Assert.Contains("textViewLimitData  AppCompatTextView  \"1024 GB\"", usage);
            // Remaining is limit minus used: 1024 − 188.4 = 835.6 GB.
            Assert.Contains("textViewRemainingData  AppCompatTextView  \"835.6 GB\"", usage);
            // Range(-3, 4) yields -3, -2, -1, 0, so the labels are the three months before this
            // one plus this month, in en-US abbreviations. For example, a run in May gives "Feb
            // Mar Apr May". Because the labels follow today's date, the assertion holds in any
            // month.
            var months = string.Join(" ", Enumerable.Range(-3, 4).Select(n => DateTime.Today.AddMonths(n).ToString("MMM", new CultureInfo("en-US"))));
            Assert.Contains($"viewplot  PlotView  \"{months}; series 1 #ff007ae1: 279.2, 266.2, 362.2, 169.6; series 2 #ffffa64d: 31, 29.6, 40.2, 18.8\"", usage);
            phone.Quit();

            phone = Internet("mockuser05", "Northwind-05");
            phone.Run("tap homefi_side_menu_items 2");
            usage = phone.Run("tap internet_service_data_usage_button");
            // mockuser05 has no limit, so both limit and remaining show Unlimited instead of a
            // number.
            Assert.Contains("textViewLimitData  AppCompatTextView  \"Unlimited\"", usage);
            Assert.Contains("textViewRemainingData  AppCompatTextView  \"Unlimited\"", usage);
        }

        [Fact]
        public void SecurePlusNeedsTheTermsThenOrdersAndTheServiceShowsItActive()
        {
            var phone = Internet("mockuser14", "Northwind-14");
            Assert.Contains("service_secure_plus_price_text  TextView  \"+$4.99/mo\"", phone.Run("tap homefi_side_menu_items 2"));
            var offer = phone.Run("tap service_secure_plus_cta_button");
            Assert.Contains("price_textview  TextView  \"$4.99/month\"", offer);
            Assert.Contains("terms_webview  WebView  \"eero Secure+ Terms\\n", offer);
            // Ordering before the terms box is ticked only raises this dialog. The dialog is
            // dismissed before ticking the box and ordering again.
            Assert.Contains("\"Please accept the terms and conditions to upgrade.\"", phone.Run("tap order_button"));
            phone.Run("tap dialog_actions_confirm_button");
            phone.Run("check agree_checkbox on");
            var thanks = phone.Run("tap order_button");
            Assert.Contains("cost_textview  TextView  \"$4.99 will be added to your monthly subscription.\"", thanks);
            Assert.Contains("an email sent to ravi.patel@example.com", thanks);
            // Back from the thanks screen, the service shows Secure Plus as held: the call to
            // action reads LEARN MORE and the add-on price is gone.
            var service = phone.Run("tap back_relativelayout");
            Assert.Contains("service_secure_plus_cta_label  TextView  \"LEARN MORE\"", service);
            Assert.DoesNotContain("service_secure_plus_price_text", service);
        }
    }
}
