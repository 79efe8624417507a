/*
 * Lets the user move an existing service appointment to another date and time window. The original
 * appointment comes from shared application state and is shown first. The user can then pick a
 * date from today to six months ahead. Each new date in the date field becomes SelectedDate,
 * rebuilds the picker listeners and starts a background request for that day's windows. The result
 * fills the time spinner on the UI thread. The spinner selection sets SelectedTime, and Confirm
 * looks up the matching slot and passes it through shared state to the confirmation activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.Droid.Fragments;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.Scheduler;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "AppointmentRescheduleActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AppointmentRescheduleActivity : BaseActivity
    {
        protected override int LayoutResource { get { return Resource.Layout.activity_appointmentreschedule; } }
        /// <summary>
        /// Drives both the date sent to the scheduler and the filter applied to its answer. It is
        /// replaced from the date field's text on every change.
        /// </summary>
        public DateTime SelectedDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Window text of the chosen spinner item. It stays empty until the spinner reports a
        /// selection, and Confirm compares it without regard to case.
        /// </summary>
        public string SelectedTime { get; set; } = "";
        public Appointments_GetScheduled_Data_1 OriginalSchedule { get; set; }
        public Appointments_GetScheduled_Included_1 OriginalScheduleTime { get; set; }
        /// <summary>
        /// Holds only the windows for SelectedDate, in the same order as the spinner items, so a
        /// spinner position indexes this list directly.
        /// </summary>
        public List<Scheduler_GetAvailableSchedule_Data_1> AvailableTimesForDate { get; set; }
        private ConstraintLayout TimeConfirmView { get; set; }
        private TextView NoTimeAvailableView { get; set; }
        private TextView CurrentDate { get; set; }
        private TextView CurrentTime { get; set; }
        private EditText PickDate { get; set; }
        private Spinner PickTime { get; set; }
        private Button ConfirmButton { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetTitle("Service Appointments");
            InitView();
        }

        protected override void OnRestart()
        {
            // Re-reads the original schedule from shared state when the user returns. The views
            // and handlers set up in OnCreate are kept.
            base.OnRestart();
            LoadData();
        }

        private void InitView()
        {
            TimeConfirmView = FindViewById<ConstraintLayout>(Resource.Id.viewConfirm);
            NoTimeAvailableView = FindViewById<TextView>(Resource.Id.textViewNoAppointments);
            CurrentDate = FindViewById<TextView>(Resource.Id.textViewCurrentDate);
            CurrentTime = FindViewById<TextView>(Resource.Id.textViewCurrentTimeValue);
            PickDate = FindViewById<EditText>(Resource.Id.editTextDate);
            if (PickDate != null)
            {
                // With no input type the soft keyboard stays closed, so a date can only come from
                // the picker dialog the listeners open.
                PickDate.InputType = Android.Text.InputTypes.Null;
                // Handlers are added once: OnRestart reloads the data without calling InitView.
                PickDate.TextChanged += PickDate_TextChanged;
            }
            PickTime = FindViewById<Spinner>(Resource.Id.spinnerTime);
            ConfirmButton = FindViewById<Button>(Resource.Id.buttonConfirm);
            if (ConfirmButton != null)
                ConfirmButton.Click += ConfirmButton_Click;
            // LoadData dereferences the view fields without null checks, so they must be assigned
            // first.
            LoadData();
        }

        public void LoadData()
        {
            // Both panels stay hidden until the windows request answers.
            TimeConfirmView.Visibility = Android.Views.ViewStates.Gone;
            NoTimeAvailableView.Visibility = Android.Views.ViewStates.Gone;

            OriginalSchedule = MainApplication.Shared.Activity_AppointmentReschedule_OriginalSchedule;
            OriginalScheduleTime = MainApplication.Shared.Activity_AppointmentReschedule_OriginalScheduleTime;
            DateTime originalDate;
            // If the stored date does not parse as yyyy-MM-dd, the current-date label keeps its
            // layout text and now is used instead.
            if (!DateTime.TryParseExact(OriginalScheduleTime.Attributes.Date, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out originalDate))
                originalDate = DateTime.Now;
            else
                CurrentDate.Text = originalDate.ToString("dddd, MMMM dd, yyyy");
            CurrentTime.Text = OriginalScheduleTime.Attributes.Window;

            // A date before today or beyond six months from now falls back to now. For example, an
            // appointment dated yesterday opens on today, while one three weeks ahead is kept.
            SelectedDate = ((originalDate < DateTime.Now.Date || originalDate > DateTime.Now.AddMonths(6).Date) ? DateTime.Now : originalDate);
            // Setting the text raises PickDate_TextChanged, which parses it back into SelectedDate
            // and installs the picker listeners with this date as their default.
            PickDate.Text = SelectedDate.ToString("MM/dd/yyyy");
            GetTimeWindow();
        }

        private void SetDatePicker()
        {
            // Both listeners get the same default and range, today through six months ahead,
            // matching the clamp in LoadData. They are rebuilt on each text change, so the dialog
            // opens on the last picked date.
            PickDate.SetOnClickListener(new PickDateClickListener(SelectedDate, DateTime.Now.Date, DateTime.Now.AddMonths(6).Date, this.SupportFragmentManager, PickDate));
            PickDate.OnFocusChangeListener = new PickDateFocusChangeListener(SelectedDate, DateTime.Now.Date, DateTime.Now.AddMonths(6).Date, this.SupportFragmentManager, PickDate);
        }

        /// <summary>
        /// Opens the date picker on a tap and writes the picked date into the field as MM/dd/yyyy,
        /// which starts the text-change flow.
        /// </summary>
        public class PickDateClickListener : Java.Lang.Object, Android.Views.View.IOnClickListener
        {
            private DateTime? DefaultDate { get; set; }
            private DateTime? MinDate { get; set; }
            private DateTime? MaxDate { get; set; }
            private AndroidX.Fragment.App.FragmentManager Manager { get; set; }
            private EditText PickDate { get; set; }
            public PickDateClickListener(DateTime? defaultDate, DateTime? minDate, DateTime? maxDate, AndroidX.Fragment.App.FragmentManager manager, EditText input)
            {
                DefaultDate = defaultDate;
                MinDate = minDate;
                MaxDate = maxDate;
                Manager = manager;
                PickDate = input;
            }

            public void OnClick(Android.Views.View v)
            {
                var datePicker = DatePickerFragment.NewInstance(
                    DefaultDate,
                    MinDate,
                    MaxDate,
                    dt =>
                    {
                        PickDate.Text = dt.ToString("MM/dd/yyyy");
                    });

                // Back presses and outside touches do not dismiss the dialog.
                datePicker.Cancelable = false;
                datePicker.Show(Manager, DatePickerFragment.TAG);
            }
        }

        /// <summary>
        /// Opens the same picker as the click listener when the field gains focus, so the first
        /// touch that focuses the field already shows the dialog.
        /// </summary>
        public class PickDateFocusChangeListener : Java.Lang.Object, Android.Views.View.IOnFocusChangeListener
        {
            private DateTime? DefaultDate { get; set; }
            private DateTime? MinDate { get; set; }
            private DateTime? MaxDate { get; set; }
            private AndroidX.Fragment.App.FragmentManager Manager { get; set; }
            private EditText PickDate { get; set; }
            public PickDateFocusChangeListener(DateTime? defaultDate, DateTime? minDate, DateTime? maxDate, AndroidX.Fragment.App.FragmentManager manager, EditText input)
            {
                DefaultDate = defaultDate;
                MinDate = minDate;
                MaxDate = maxDate;
                Manager = manager;
                PickDate = input;
            }

            public void OnFocusChange(Android.Views.View v, bool hasFocus)
            {
                if (hasFocus)
                {
                    var datePicker = DatePickerFragment.NewInstance(DefaultDate, MinDate, MaxDate,
                        dt => 
                        {
                            PickDate.Text = dt.ToString("MM/dd/yyyy");
                        });

                    datePicker.Cancelable = false;
                    datePicker.Show(Manager, DatePickerFragment.TAG);
                }
            }
        }

        private void GetTimeWindow()
        {
            TimeConfirmView.Visibility = Android.Views.ViewStates.Gone;
            NoTimeAvailableView.Visibility = Android.Views.ViewStates.Gone;

            // The service call runs on a thread-pool task and Wait blocks that worker until it
            // returns. Both callbacks switch to the UI thread before touching views.
            Task.Factory.StartNew(() =>
            {
                // The date is sent as yyyyMMdd, the same format SetTimeWindow filters on.
                SchedulerService.Scheduler_GetAvailableSchedule_1(MainApplication.CurrentUserInfo.AccountNumber, OriginalSchedule.Attributes.qCode, "1",
                    OriginalSchedule.Attributes.Points, SelectedDate.ToString("yyyyMMdd"), r =>
                    {
                        this.RunOnUiThread(() => 
                        {
                            SetTimeWindow(r);
                        });
                    }, e =>
                    {
                        // Any error shows the no-times message in place of the confirm panel.
                        this.RunOnUiThread(() => 
                        {
                            TimeConfirmView.Visibility = Android.Views.ViewStates.Gone;
                            NoTimeAvailableView.Visibility = Android.Views.ViewStates.Visible;
                        });
                    }).Wait();
            });
        }

        private void SetTimeWindow(Scheduler_GetAvailableSchedule_1 schedule)
        {
            if(schedule != null)
            {
                // Keeps only rows whose Date equals SelectedDate in yyyyMMdd form, so rows for
                // other days are dropped.
                AvailableTimesForDate = schedule.Data.Where(x => x.Attributes.Date.Equals(SelectedDate.ToString("yyyyMMdd"))).ToList();
                if(AvailableTimesForDate != null)
                {
                    var availableTimes = AvailableTimesForDate.Select(x => x.Attributes.Window).ToList();
                    if(availableTimes != null && availableTimes.Count > 0)
                    {
                        TimeConfirmView.Visibility = Android.Views.ViewStates.Visible;
                        NoTimeAvailableView.Visibility = Android.Views.ViewStates.Gone;
                        // The default selection is the first window. The original window is
                        // preferred only when the picked date is the original date, compared in
                        // yyyy-MM-dd form, and the service still offers that window, ignoring
                        // case.
                        var selectedItem = availableTimes.FirstOrDefault();
                        if (OriginalScheduleTime.Attributes.Date.Equals(SelectedDate.ToString("yyyy-MM-dd")) && availableTimes.Contains(OriginalScheduleTime.Attributes.Window, StringComparer.OrdinalIgnoreCase))
                            selectedItem = OriginalScheduleTime.Attributes.Window;
                        var adapter = new ArrayAdapter(this, Resource.Layout.support_simple_spinner_dropdown_item, availableTimes.ToArray());
                        adapter.SetDropDownViewResource(Resource.Layout.select_dialog_singlechoice_material);
                        PickTime.Adapter = adapter;
                        PickTime.ItemSelected += PickTime_ItemSelected;
                        PickTime.SetSelection(availableTimes.IndexOf(selectedItem));
                    }
                    else
                    {
                        // The service answered but has no windows for this day.
                        TimeConfirmView.Visibility = Android.Views.ViewStates.Gone;
                        NoTimeAvailableView.Visibility = Android.Views.ViewStates.Visible;
                    }
                }
            }
            else
            {
                TimeConfirmView.Visibility = Android.Views.ViewStates.Gone;
                NoTimeAvailableView.Visibility = Android.Views.ViewStates.Visible;
            }
        }

        private void PickDate_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // The field text set by LoadData or the picker becomes the date for the next request
            // and the picker default.
            SelectedDate = Utilities.Date.GetDateTime(PickDate.Text);
            SetDatePicker();
            GetTimeWindow();
        }

        private void PickTime_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner items were built from AvailableTimesForDate in the same order, so the
            // position maps straight to its entry.
            SelectedTime = AvailableTimesForDate[e.Position].Attributes.Window;
        }

        private void ConfirmButton_Click(object sender, EventArgs e)
        {
            // Looks up the whole slot record by date and window, so the next screen receives the
            // full record rather than just the window text.
            var selectedItem = AvailableTimesForDate.Where(x => x.Attributes.Date.Equals(SelectedDate.ToString("yyyyMMdd")) && x.Attributes.Window.Equals(SelectedTime, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            if(selectedItem != null)
            {
                // The confirmation activity reads the slot from shared state. SingleTop reuses
                // that activity if it is already on top.
                MainApplication.Shared.Activity_AppointmentReschedule_NewSchedule = selectedItem;
                var intent = new Android.Content.Intent(this, typeof(AppointmentRescheduleConfirmActivity));
                intent.AddFlags(Android.Content.ActivityFlags.SingleTop);
                StartActivity(intent);
            }
            else
            {
                // Reached when no slot matches, for example while SelectedTime is still empty.
                MainApplication.DisplayOKDialog("Error",
                    "There was an issue confirming your selection. Please select a different time or try again later.",
                    this, null, null, false, true);
            }
        }
    }
}
