/*
 * Device tests for appointments, support and service locations. Where the app waits on an API
 * call, the tests poll the screen through Until instead of reading it once. They check analytics
 * with Logged, which reads the events Firebase Analytics recorded in this process. The support
 * test also drives the chat WebView's file chooser directly through the device's Android objects,
 * delivering activity results the way a returning chooser would.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Webkit;
using Device;
using Firebase.Analytics;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Appointments, support and service locations, on the device.</summary>
    [Collection("Device")]
    public class ServiceJobTests
    {
        /// <summary>
        /// Runs the command and shows the screen again until it holds expected (up to 10 s): the
        /// device may look idle while an API call is still on its way.
        /// </summary>
        static string Until(Phone phone, string command, string expected)
        {
            var screen = phone.Run(command);
            // 40 rounds of 250 ms give the 10 s limit. On time-out the last screen is returned
            // anyway, so the caller's assertion fails with the text it actually saw.
            for (var i = 0; i < 40 && !screen.Contains(expected); i++)
            {
                System.Threading.Thread.Sleep(250);
                screen = phone.Run("show");
            }
            return screen;
        }

        /// <summary>
        /// ToList copies the logged events before the search. The result is true when any event has
        /// this name and its bundle holds this value under this key.
        /// </summary>
        static bool Logged(string name, string key, string value) =>
            FirebaseAnalytics.GetInstance(null).LoggedEvents.ToList().Any(e => e.Key == name && e.Value.GetString(key) == value);

        [Fact]
        public void AppointmentsRescheduleToAnOpenWindowAndCancel()
        {
            var phone = DeviceSession.SignIn("mockuser01", "Northwind-01");
            phone.Run("menu home");
            // Appointments are entry 10 of the side menu, and mockuser01's list holds two
            // appointments.
            var list = Until(phone, "tap homefi_side_menu_items 10", "2 items");
            Assert.StartsWith("== AppointmentsListActivity", list);
            Assert.Contains("2 items", list);

            Assert.Contains("spinnerTime", Until(phone, "tap appt_list_recycler 0 btn_appointment_reschedule", "spinnerTime"));
            // Starts tomorrow and steps forward to the next Sunday, so the date is always in the
            // future. Run on a Sunday, it picks the Sunday a week later.
            var sunday = DateTime.Today.AddDays(1);
            while (sunday.DayOfWeek != DayOfWeek.Sunday)
            {
                sunday = sunday.AddDays(1);
            }
            phone.Run("tap editTextDate");
            var closed = Until(phone, "type date " + sunday.ToString("yyyy-MM-dd"), "textViewNoAppointments");
            Assert.Contains("textViewNoAppointments", closed);
            Assert.DoesNotContain("buttonConfirm", closed);

            // Two days after that Sunday is a Tuesday, which has windows.
            var day = sunday.AddDays(2);
            phone.Run("tap editTextDate");
            Until(phone, "type date " + day.ToString("yyyy-MM-dd"), "spinnerTime");
            Assert.Contains("spinnerTime  Spinner  \"12:00 PM - 5:00 PM\"  (1 of 2)", phone.Run("pick spinnerTime 1"));
            var confirm = phone.Run("tap buttonConfirm");
            // The confirm screen and the list format the date differently: the long pattern here,
            // and the culture's "D" pattern in the list.
            Assert.Contains("appt_reschedule_confirm_new_for_date  TextView  \"" + day.ToString("dddd, MMMM dd, yyyy") + "\"", confirm);
            Assert.Contains("\"Appointment Rescheduled!\"", Until(phone, "tap appt_reschedule_confirm_button", "Rescheduled!"));
            list = Until(phone, "tap dialog_actions_confirm_button", day.ToString("D"));
            Assert.StartsWith("== AppointmentsListActivity", list);
            Assert.Contains("text_appointment_date  TextView  \"" + day.ToString("D") + "\"\n    text_appointment_window  TextView  \"12:00 PM - 5:00 PM\"", list);
            // Rescheduling logs reschedule_appointment with the chosen window.
            Assert.True(Logged("reschedule_appointment", "appointment_window", "12:00 PM - 5:00 PM"));

            // Cancel targets row 1, not the appointment just rescheduled. Afterwards one
            // appointment remains and the TV equipment pickup is gone.
            Assert.Contains("\"Are you sure you want to cancel your appointment?\"", phone.Run("tap appt_list_recycler 1 btn_appointment_cancel"));
            Assert.Contains("\"Appointment Cancelled!\"", Until(phone, "tap dialog_actions_confirm_button", "Cancelled!"));
            list = Until(phone, "tap dialog_actions_confirm_button", "1 items");
            Assert.Contains("1 items", list);
            Assert.DoesNotContain("TV equipment pickup", list);
            phone.Quit();
        }

        [Fact]
        public void SupportOpensTheChatAndHandsPhoneEmailAndSiteToOutsideApps()
        {
            var phone = DeviceSession.SignIn("mockuser05", "Northwind-05");
            Assert.Contains("btn_support_chat", phone.Run("menu action_support"));
            Assert.Contains("outside app: android.intent.action.DIAL tel:+18005550100", phone.Run("tap btn_support_phone"));
            Assert.Contains("outside app: android.intent.action.SEND plain/text android.intent.extra.EMAIL=support@helpdesk.example android.intent.extra.SUBJECT=Support Request", phone.Run("tap btn_support_email"));
            Assert.Contains("outside app: android.intent.action.VIEW https://customersupport.helpdesk.example", phone.Run("tap btn_support_center"));
            Assert.Contains("wbvSupportChat  WebView  \"https://support.example/chat\"", phone.Run("tap btn_support_chat"));
            // Each support action taken above logs get_support with its own type.
            foreach (var type in new[] { "chat", "phone", "email", "visit support page" })
            {
                Assert.True(Logged("get_support", "support_type", type), type);
            }

            // The page asks for a file: the chooser goes outside; a cancel and then a pick come back.
            var thread = (ActivityThread)Instrumentation.Current;
            // The front activity is the support chat opened by the last tap.
            var chat = thread.Front.Activity;
            var web = chat.FindViewById<WebView>(SolraFen.Droid.Resource.Id.wbvSupportChat);
            Assert.True(web.Settings.JavaScriptEnabled);
            var picked = new Callback();
            // Opening the chooser sends a GET_CONTENT intent outside the app, limited to PDF and
            // PNG. The callback is answered only when a result comes back.
            thread.Send(() => web.WebChromeClient.OnShowFileChooser(web, picked, null));
            Assert.Contains("outside app: android.intent.action.GET_CONTENT */* android.intent.extra.MIME_TYPES=application/pdf,image/png", phone.Run("show"));
            // Request code 1 with Canceled delivers null to the callback. The same callback is
            // reused for the second chooser, so Called is already true after this and the pick
            // below is checked by its Value.
            thread.Send(() => thread.CallActivityOnResult(chat, 1, Result.Canceled, null));
            Assert.True(picked.Called);
            Assert.Null(picked.Value);
            thread.Send(() => web.WebChromeClient.OnShowFileChooser(web, picked, null));
            // An Ok result carrying a content URI reaches the callback as that URI.
            thread.Send(() => thread.CallActivityOnResult(chat, 1, Result.Ok, new Intent("") { Data = Android.Net.Uri.Parse("content://files/bill.pdf") }));
            Assert.Equal("content://files/bill.pdf", picked.Value?.ToString());
            phone.Quit();
        }

        /// <summary>
        /// Records whether the WebView handed back a value and which one, so the test can tell a
        /// cancel (called with null) from no answer at all.
        /// </summary>
        sealed class Callback : Java.Lang.Object, IValueCallback
        {
            public bool Called;
            public Java.Lang.Object Value;

            public void OnReceiveValue(Java.Lang.Object value)
            {
                Called = true;
                Value = value;
            }
        }

        [Fact]
        public void ServiceLocationsListDetailsAndMapIt()
        {
            var phone = DeviceSession.SignIn("mockuser08", "Northwind-08");
            phone.Run("menu home");
            var list = Until(phone, "tap homefi_side_menu_items 1", "6 items");
            Assert.StartsWith("== FindServiceLocationsActivity", list);
            Assert.Contains("6 items", list);
            Assert.Contains("text_service_location_area  TextView  \"Gilbert Area\"", list);
            // Map It on row 2 opens the details screen of the Gilbert Area location.
            var details = phone.Run("tap service_locations_recycler 2 btn_service_location_map_it");
            Assert.Contains("service_location_details_address  TextView  \"300 Main Street\\nSuite 100\\nGilbert, PA 18331\"", details);
            Assert.Contains("service_location_details_hours_value  TextView  \"Mon - Fri: 8am - 5pm\\nSat: 9am - 1pm\"", details);
            Assert.Contains("service_location_details_phone  TextView  \"(800) 555-0107\\n(555) 555-0108\"", details);
            // The map intent joins the address lines with ", " and percent-encodes the result. The
            // phone tap dials the first number with its punctuation removed.
            Assert.Contains("outside app: android.intent.action.VIEW geo:0,0?q=300%20Main%20Street%2C%20Suite%20100%2C%20Gilbert%2C%20PA%2018331", phone.Run("tap service_location_details_map_button"));
            Assert.Contains("outside app: android.intent.action.DIAL tel:8005550107", phone.Run("tap service_location_details_phone"));
            // Viewing the details and mapping the location each log an event carrying the
            // location's name.
            Assert.True(Logged("service_location_view", "location_name", "Gilbert Area"));
            Assert.True(Logged("service_location_map", "location_name", "Gilbert Area"));
            phone.Quit();
        }
    }
}
