/*
 * Fills one row per scheduled appointment, showing its service description, long-form date and
 * time window, plus Cancel and Reschedule buttons. Each appointment in DataSet.Data is paired at
 * bind time with the Included schedule record whose Id matches the appointment's schedule
 * relationship. SetView rearranges the button bar with a ConstraintSet depending on which actions
 * the appointment allows. The ViewHolder owns the click logic. Reschedule passes the appointment
 * through MainApplication.Shared to the reschedule activity. Cancel confirms in a dialog, calls
 * the cancel service on a background task, and reports the outcome on the UI thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Android.App;
using SolraFen.Services;
using Android.Text.Style;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.Models;

namespace SolraFen.Droid.Helpers
{
    public class AppointmentDetailsAdapter : RecyclerView.Adapter
    {
        private OnItemClickListener ClickListener;

        /// <summary>
        /// Holds the appointments in Data and their schedule details in Included; rows are counted
        /// and indexed by Data only.
        /// </summary>
        public Appointments_GetScheduled_1 DataSet { get; set; }
        public interface OnItemClickListener
        {
            void OnClick(View view, int position);
        }

        public AppointmentDetailsAdapter(Appointments_GetScheduled_1 myDataSet, OnItemClickListener listener)
        {
            this.DataSet = myDataSet;
            ClickListener = listener;
        }

        /// <summary>
        /// The row is inflated with attachToRoot false because RecyclerView adds the view to the
        /// list itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_appointments_details, parent, false);

            return new ViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder vh = (ViewHolder)holder;

            // The appointment is bound before its schedule record is looked up. FirstOrDefault
            // leaves Included null when no record matches. In that case the window text stays
            // blank and Reschedule does nothing.
            vh.Data = DataSet.Data[position];
            vh.Included = DataSet.Included.Where(x => x.Id == vh.Data.Relationships.Schedule.Data.Id).FirstOrDefault();
            
            SetView(vh);
        }

        private void SetView(ViewHolder vh)
        {
            // Nothing is cleared or filled for a row with no appointment, so it keeps whatever it
            // showed before.
            if (vh.Data == null)
            {
                return;
            }
            
            // A recycled holder still shows the previous row's text, so everything is blanked
            // first. Otherwise a failed date parse or a missing schedule record would leave stale
            // values on screen.
            ClearView(vh);
            vh.ScheduledService.Text = vh.Data.Attributes.ProblemCodeDescription;
            DateTime dateOut;
            // The date is only shown when it parses; "D" formats it with the current culture's
            // long date pattern.
            if (DateTime.TryParse(vh.Data.Attributes.AppointmentDate, out dateOut))
            {
                vh.Date.Text = dateOut.ToString("D");
            }
            if (vh.Included != null)
            {
                vh.AppointmentWindow.Text = vh.Included.Attributes.Window;
            }
                        
            // The container's current constraints are copied, edited and applied back. Only
            // reschedule allowed: that button spans the full width with no start margin. Only
            // cancel allowed: Cancel spans it with no end margin. Both allowed: Cancel sits left
            // of the 50% guideline and Reschedule right of it, each with margin_left_and_right on
            // the inner side. With neither allowed, the constraints are left as they are and both
            // buttons are hidden below.
            var constraint = new ConstraintSet();
            constraint.Clone(vh.ActionContainer);
            if (!vh.Data.Attributes.CanCancel && vh.Data.Attributes.CanReschedule)
            {
                constraint.Connect(vh.RescheduleButton.Id, ConstraintSet.Start, ConstraintSet.ParentId, ConstraintSet.Start);
                constraint.Connect(vh.RescheduleButton.Id, ConstraintSet.End, ConstraintSet.ParentId, ConstraintSet.End);
                constraint.SetMargin(vh.RescheduleButton.Id, ConstraintSet.Start, 0);
            }
            else if (vh.Data.Attributes.CanCancel && !vh.Data.Attributes.CanReschedule)
            {
                constraint.Connect(vh.CancelButton.Id, ConstraintSet.Start, ConstraintSet.ParentId, ConstraintSet.Start);
                constraint.Connect(vh.CancelButton.Id, ConstraintSet.End, ConstraintSet.ParentId, ConstraintSet.End);
                constraint.SetMargin(vh.CancelButton.Id, ConstraintSet.End, 0);
            }
            else if (vh.Data.Attributes.CanCancel && vh.Data.Attributes.CanReschedule)
            {
                constraint.Connect(vh.CancelButton.Id, ConstraintSet.Start, ConstraintSet.ParentId, ConstraintSet.Start);
                constraint.Connect(vh.CancelButton.Id, ConstraintSet.End, vh.VerticalGuideline50.Id, ConstraintSet.Start);
                constraint.Connect(vh.RescheduleButton.Id, ConstraintSet.Start, vh.VerticalGuideline50.Id, ConstraintSet.End);
                constraint.Connect(vh.RescheduleButton.Id, ConstraintSet.End, ConstraintSet.ParentId, ConstraintSet.End);
                constraint.SetMargin(vh.CancelButton.Id, ConstraintSet.End, (int)vh.ItemView.Resources.GetDimension(Resource.Dimension.margin_left_and_right));
                constraint.SetMargin(vh.RescheduleButton.Id, ConstraintSet.Start, (int)vh.ItemView.Resources.GetDimension(Resource.Dimension.margin_left_and_right));
            }
            constraint.ApplyTo(vh.ActionContainer);

            // Visibility is set after the constraints so that a disallowed action disappears
            // whichever layout branch ran.
            vh.CancelButton.Visibility = vh.Data.Attributes.CanCancel ? ViewStates.Visible : ViewStates.Gone;
            vh.RescheduleButton.Visibility = vh.Data.Attributes.CanReschedule ? ViewStates.Visible : ViewStates.Gone;
        }

        public void ClearView(ViewHolder vh)
        {
            vh.ScheduledService.Text = "";
            vh.Date.Text = "";
            vh.AppointmentWindow.Text = "";
        }

        /// <summary>
        /// Reports an empty list while the data set or its Data list is null.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (DataSet == null || DataSet.Data == null)
                {
                    return 0;
                }
                return DataSet.Data.Count;
            }
        }



        /// <summary>
        /// The click handlers are attached once per holder in the constructor but read Data and
        /// Included at click time, so they always act on the row currently bound.
        /// </summary>
        public class ViewHolder : RecyclerView.ViewHolder
        {
            public Appointments_GetScheduled_Data_1 Data { get; set; }

            public Appointments_GetScheduled_Included_1 Included { get; set; }
                        
            public TextView ScheduledService { get; set; }

            public TextView Date { get; set; }

            public TextView AppointmentWindow { get; set; }

            public Guideline VerticalGuideline50 { get; set; }

            public ConstraintLayout ActionContainer { get; set; }

            public Button RescheduleButton { get; set; }
                        
            public Button CancelButton { get; set; }

            public ViewHolder(View itemView) : base(itemView)
            {
                this.ScheduledService = itemView.FindViewById<TextView>(Resource.Id.text_appointment_reason);
                this.Date = itemView.FindViewById<TextView>(Resource.Id.text_appointment_date);
                this.AppointmentWindow = itemView.FindViewById<TextView>(Resource.Id.text_appointment_window);

                this.VerticalGuideline50 = itemView.FindViewById<Guideline>(Resource.Id.guideline_vertical_50);
                this.ActionContainer = itemView.FindViewById<ConstraintLayout>(Resource.Id.layout_appointment_actions);

                this.RescheduleButton = itemView.FindViewById<Button>(Resource.Id.btn_appointment_reschedule);
                if (this.RescheduleButton != null)
                {
                    this.RescheduleButton.Click += RescheduleButton_Click;
                }

                this.CancelButton = itemView.FindViewById<Button>(Resource.Id.btn_appointment_cancel);
                if (this.CancelButton != null)
                {
                    this.CancelButton.Click += CancelButton_Click;
                }
            }

            /// <summary>
            /// Hands the appointment and its schedule record to AppointmentRescheduleActivity
            /// through MainApplication.Shared rather than intent extras. It does nothing unless
            /// both are bound. SingleTop reuses that activity if it is already on top.
            /// </summary>
            private void Reschedule()
            {
                if (Data != null && Included != null)
                {
                    MainApplication.Shared.Activity_AppointmentReschedule_OriginalSchedule = Data;
                    MainApplication.Shared.Activity_AppointmentReschedule_OriginalScheduleTime = Included;

                    Intent intent = new Intent(this.ItemView.Context, typeof(SolraFen.Droid.Activities.AppointmentRescheduleActivity));
                    intent.AddFlags(ActivityFlags.SingleTop);
                    this.ItemView.Context.StartActivity(intent);
                }
            }

            private void RescheduleButton_Click(object sender, EventArgs e)
            {
                this.Reschedule();
            }

            /// <summary>
            /// Asks for confirmation, with "Confirm" cancelling and "Reschedule" switching to the
            /// reschedule flow. On confirm it builds a cancel request for this appointment's Id.
            /// The service call runs on a background task, and Wait blocks only that worker until
            /// the callbacks have run. Both callbacks move back to the UI thread through the row's
            /// context, which is cast to Activity.
            /// </summary>
            private void CancelButton_Click(object sender, EventArgs e)
            {
                MainApplication.DisplayOKDialog(
                    "Are you sure you want to cancel your appointment?",
                    "We also offer the option to reschedule your appointment online. To cancel, click Confirm. To view other scheduling options, click Reschedule.",
                    MainApplication.CurrentActivity,
                    () => {
                        var cancelSchedule = new Appointments_SetScheduled_1();
                        cancelSchedule.Data = new Appointments_SetScheduled_Data_1
                        {
                            Type = "schedule",
                            Id = Data.Id
                        };
                        cancelSchedule.Meta = new Appointments_SetScheduled_Meta_1
                        {
                            Reason = "16"
                        };

                        Task.Factory.StartNew(() =>
                        {
                            AppointmentsService.Appointments_CancelSchedule_1(
                                MainApplication.CurrentUserInfo.AccountNumber,
                                Data.Id,
                                cancelSchedule,
                                (response) => {
                                    ((Activity)this.ItemView.Context).RunOnUiThread(() =>
                                    {
                                        // Only a response equal to "OK", ignoring case, counts as
                                        // cancelled; any other text shows the generic error.
                                        if (response.Equals("OK", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MainApplication.DisplayOKDialog(
                                                "Appointment Cancelled!",
                                                "Your appointment has been cancelled.",
                                                (Activity)this.ItemView.Context,
                                                () => {
                                                    // Both dialog buttons reload the list, but only when
                                                    // the foreground activity is
                                                    // AppointmentsListActivity; otherwise nothing is
                                                    // refreshed.
                                                    if (MainApplication.CurrentActivity.GetType() == typeof(Activities.AppointmentsListActivity))
                                                    {
                                                        ((Activities.AppointmentsListActivity)MainApplication.CurrentActivity).LoadData();
                                                    }
                                                },
                                                () => {
                                                    if (MainApplication.CurrentActivity.GetType() == typeof(Activities.AppointmentsListActivity))
                                                    {
                                                        ((Activities.AppointmentsListActivity)MainApplication.CurrentActivity).LoadData();
                                                    }
                                                });
                                        }
                                        else
                                        {
                                            MainApplication.DisplayOKDialog(
                                                "Error",
                                                "There was an error cancelling your appointment. Please try again later.",
                                                (Activity)this.ItemView.Context,
                                                () => { });
                                        }

                                    });
                                }, (errors) => {
                                    ((Activity)this.ItemView.Context).RunOnUiThread(() =>
                                    {
                                        // These fallback texts are replaced by the title and
                                        // detail of the first returned error, if there is one.
                                        var title = "Error";
                                        var detail = "There was an issue confirming your selection. Please select a different time or try again later.";
                                        var error = errors.Errors.FirstOrDefault();

                                        if (error != null)
                                        {
                                            title = error.Title;
                                            detail = error.Detail;
                                        }

                                        MainApplication.DisplayOKDialog(title, detail, MainApplication.CurrentActivity, () => { });
                                    });
                                }).Wait();
                        });                        
                    }, 
                    () => {
                        // The dialog's second button takes the user straight to rescheduling this
                        // same appointment instead of cancelling it.
                        this.Reschedule();                        
                    },
                    true,
                    false,
                    "Confirm",
                    "Reschedule");
            }
        }
    }
}
