/*
 * Fetches the signed-in account's scheduled appointments on a background task and, back on the UI
 * thread, shows either the list or the empty-state text. The same load runs at creation and again
 * whenever the screen returns from the background, so changes made on the screens it opens show up
 * on return. The activity is the adapter's click listener but ignores row taps.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Helpers;
using SolraFen.Services;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// The account's scheduled service appointments; each row (AppointmentDetailsAdapter) cancels
    /// or reschedules its appointment.
    /// </summary>
    [Activity(Label = "AppointmentsListActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AppointmentsListActivity : BaseActivity, AppointmentDetailsAdapter.OnItemClickListener
    {
        protected override int LayoutResource => Resource.Layout.activity_appointments_list;

        RecyclerView RVAppointments { get; set; }
        TextView NoAppointments { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Service Appointments");

            RVAppointments = FindViewById<RecyclerView>(Resource.Id.appt_list_recycler);
            RVAppointments.FocusableInTouchMode = false;
            RVAppointments.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            // Hidden until a load decides there is nothing to show.
            NoAppointments = FindViewById<TextView>(Resource.Id.appt_list_no_time_view);
            NoAppointments.Visibility = ViewStates.Gone;

            LoadData();
        }

        // Back from a reschedule the list is read again.
        protected override void OnRestart()
        {
            base.OnRestart();
            LoadData();
        }

        public void LoadData()
        {
            Task.Factory.StartNew(() =>
            {
                // "schedule" brings each appointment's time window in Included.
                AppointmentsService.Appointments_GetScheduled_1(MainApplication.CurrentUserInfo.AccountNumber, "schedule", response =>
                {
                    RunOnUiThread(() =>
                    {
                        // A null response, null Data and a zero count all count as no
                        // appointments.
                        var hasAppointments = response != null && response.Data != null && response.Data.Count > 0;

                        // The adapter is replaced on every load, and set to null when the list is
                        // empty so rows from an earlier load do not linger behind the hidden list.
                        RVAppointments.SetAdapter(hasAppointments ? new AppointmentDetailsAdapter(response, this) : null);
                        RVAppointments.Visibility = hasAppointments ? ViewStates.Visible : ViewStates.Gone;
                        NoAppointments.Visibility = hasAppointments ? ViewStates.Gone : ViewStates.Visible;
                    });
                }, errors =>
                {
                    RunOnUiThread(() =>
                    {
                        // A failed load looks the same as an empty one; no error dialog is shown.
                        RVAppointments.Visibility = ViewStates.Gone;
                        NoAppointments.Visibility = ViewStates.Visible;
                    });
                }).Wait();
            });
        }

        // Rows act through their own buttons; a tap on the row itself does nothing.
        public void OnClick(View view, int position)
        {
        }
    }
}
