/*
 * Reads the appointment, its current slot and the chosen new slot from MainApplication.Shared,
 * where the reschedule screens left them, and shows both slots' dates and windows. Confirm sends
 * the new slot's Id as a "schedule" request against the appointment's Id on a background task. On
 * success it logs an analytics event and shows a dialog whose buttons both return to the
 * appointment list; on failure it shows the service's first error or a generic message. Reschedule
 * just closes this screen to go back to the picker, and Cancel asks first before returning to the
 * list.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.ViewModels.API.Appointments;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// Shows the appointment's current slot and the one picked on the reschedule screen, and moves
    /// the appointment to the new slot on confirm.
    /// </summary>
    [Activity(Label = "AppointmentRescheduleConfirmActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AppointmentRescheduleConfirmActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_appointment_reschedule_confirm;

        TextView OriginalDate { get; set; }
        TextView OriginalTime { get; set; }
        TextView NewDate { get; set; }
        TextView NewTime { get; set; }
        Button BtnConfirm { get; set; }
        Button BtnReschedule { get; set; }
        Button BtnCancel { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Service Appointments");

            OriginalDate = FindViewById<TextView>(Resource.Id.appt_reschedule_confirm_orig_for_date);
            OriginalTime = FindViewById<TextView>(Resource.Id.appt_reschedule_confirm_orig_for_time);
            NewDate = FindViewById<TextView>(Resource.Id.appt_reschedule_confirm_new_for_date);
            NewTime = FindViewById<TextView>(Resource.Id.appt_reschedule_confirm_new_for_time);

            BtnConfirm = FindViewById<Button>(Resource.Id.appt_reschedule_confirm_button);
            BtnConfirm.Click += BtnConfirm_Click;
            BtnReschedule = FindViewById<Button>(Resource.Id.appt_reschedule_confirm_reschedule_button);
            BtnReschedule.Click += BtnReschedule_Click;
            BtnCancel = FindViewById<Button>(Resource.Id.appt_reschedule_confirm_cancel_button);
            BtnCancel.Click += BtnCancel_Click;

            // Either slot may be null; the labels then fall back to empty text through FormatDate
            // and the ?? fallbacks below.
            var original = MainApplication.Shared.Activity_AppointmentReschedule_OriginalScheduleTime;
            var selected = MainApplication.Shared.Activity_AppointmentReschedule_NewSchedule;

            // The appointment's slot date is "yyyy-MM-dd", an open slot's "yyyyMMdd".
            OriginalDate.Text = FormatDate(original?.Attributes.Date, "yyyy-MM-dd");
            OriginalTime.Text = original?.Attributes.Window ?? "";
            NewDate.Text = FormatDate(selected?.Attributes.Date, "yyyyMMdd");
            NewTime.Text = selected?.Attributes.Window ?? "";
        }

        /// <summary>
        /// Parses value in the given layout with en-US rules and writes it as weekday, month name,
        /// two-digit day and four-digit year. A null, empty or differently laid-out value fails the
        /// parse and is shown as it is, or as empty text when null.
        /// </summary>
        static string FormatDate(string value, string format)
        {
            if (DateTime.TryParseExact(value, format, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out DateTime date))
            {
                return date.ToString("dddd, MMMM dd, yyyy");
            }

            return value ?? "";
        }

        void BtnConfirm_Click(object sender, EventArgs e)
        {
            // The appointment being moved, whose Id is used below, comes from a different Shared
            // field than the slot shown under the original labels in OnCreate.
            var appointment = MainApplication.Shared.Activity_AppointmentReschedule_OriginalSchedule;
            var selected = MainApplication.Shared.Activity_AppointmentReschedule_NewSchedule;

            // Without both there is nothing to send; ShowError(null) falls back to its generic
            // title and text.
            if (appointment == null || selected == null)
            {
                ShowError(null);
                return;
            }

            // The body names only the new slot, by its Id; the appointment's Id goes in the
            // service call itself.
            var request = new Appointments_SetScheduled_1();
            request.Data = new Appointments_SetScheduled_Data_1
            {
                Type = "schedule",
                Id = selected.Id
            };

            // The service call runs on a pool thread, and Wait holds that thread until the
            // callbacks have run; every view change is sent back with RunOnUiThread.
            Task.Factory.StartNew(() =>
            {
                AppointmentsService.Appointments_SetScheduled_1(MainApplication.CurrentUserInfo.AccountNumber, appointment.Id, request, response =>
                {
                    RunOnUiThread(() =>
                    {
                        var bundle = new Bundle();
                        bundle.PutString("appointment_window", selected.Attributes.Window);
                        MainApplication.mFirebaseAnaltics.LogEvent("reschedule_appointment", bundle);

                        // BackToList is both the OK and the cancel action, so after a success the
                        // user always leaves this screen.
                        MainApplication.DisplayOKDialog("Appointment Rescheduled!", "Your appointment has been rescheduled.", this, BackToList, BackToList);
                    });
                }, errors =>
                {
                    RunOnUiThread(() => ShowError(errors));
                }).Wait();
            });
        }

        /// <summary>
        /// Only the first error in the list is used, and its Title and Detail replace both defaults
        /// together, even when one of them is empty.
        /// </summary>
        void ShowError(ApiError errors)
        {
            var title = "Error";
            var detail = "There was an issue confirming your selection. Please select a different time or try again later.";
            var error = errors?.Errors?.FirstOrDefault();

            if (error != null)
            {
                title = error.Title;
                detail = error.Detail;
            }

            MainApplication.DisplayOKDialog(title, detail, this);
        }

        // Returns to the appointment list, closing the reschedule screens above it.
        void BackToList()
        {
            // ClearTop drops the screens above an existing list, and SingleTop lets that list take
            // the intent instead of a new copy being made. Coming back to the front runs the
            // list's OnRestart, which loads the appointments again.
            var intent = new Intent(this, typeof(AppointmentsListActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        void BtnReschedule_Click(object sender, EventArgs e)
        {
            // Back to the date and window picker.
            Finish();
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only the confirming choice returns to the list; the other choice has no action and
            // leaves this screen open.
            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to cancel rescheduling?", this, BackToList, null, true, true);
        }
    }
}
