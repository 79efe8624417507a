/*
 * A process-wide set of mutable properties. One screen sets values on SharedObjects.Instance
 * before starting the next screen, which reads them back. Dialog callers fill the Dialog
 * properties and actions before DialogActivity shows them. The class has no reset of its own, so
 * each reader sees the last value written, or the default below before any write.
 */
using System;
using System.Collections.Generic;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.Engage;
using SolraFen.ViewModels.API.Envoy;
using SolraFen.ViewModels.API.Scheduler;

namespace SolraFen.Droid
{
    /// <summary>
    /// The values screens hand to each other (instead of intent extras) and the content of the one
    /// dialog DialogActivity shows. One instance per process.
    /// </summary>
    public class SharedObjects
    {
        /// <summary>
        /// Lazy&lt;T&gt; builds the instance on the first access to Instance, and builds it once
        /// even when threads race, because its default mode is thread-safe.
        /// </summary>
        static readonly Lazy<SharedObjects> instance = new Lazy<SharedObjects>(() => new SharedObjects());

        public static SharedObjects Instance => instance.Value;

        // dialog
        public string DialogTitle { get; set; } = "";
        public string DialogMessage { get; set; } = "";
        public string DialogInputPlaceholderText { get; set; } = "";
        public string DialogInputDefaultText { get; set; } = "";
        /// <summary>
        /// The button captions default to "OK" and "Cancel", so a caller only sets them when it
        /// wants other text.
        /// </summary>
        public string DialogOKButtonText { get; set; } = "OK";
        public string DialogCancelButtonText { get; set; } = "Cancel";
        public bool DialogInputIsProtected { get; set; }
        public bool DialogShowCancel { get; set; }
        public bool DialogCancelOnOutside { get; set; }
        public Action DialogOKAction { get; set; }
        public Action<string> DialogInputOKAction { get; set; }
        public Action DialogCancelAction { get; set; }

        // welcome and bills
        public int WelcomeScreenStep { get; set; }
        public int BillDashboardTabLastSelected { get; set; }
        public List<GetBillingInfoResultRecord> Bills { get; set; } = new List<GetBillingInfoResultRecord>();

        // Bill PROCESSNBR, then payment ControlNumber, to that payment's history records.
        public Dictionary<string, Dictionary<string, List<PaymentHistoryResultRecord>>> Payments { get; set; } = new Dictionary<string, Dictionary<string, List<PaymentHistoryResultRecord>>>();
        /// <summary>
        /// Keyed by two strings like Payments, but it holds one normalized record per payment
        /// instead of a list.
        /// </summary>
        public Dictionary<string, Dictionary<string, PaymentHistoryResultRecordNormalized>> NormalizedPayments { get; set; } = new Dictionary<string, Dictionary<string, PaymentHistoryResultRecordNormalized>>();

        // payments
        public decimal Activity_PaymentEntry_SelectedAmount { get; set; }
        /// <summary>
        /// DateTime.Now is taken when Instance is first used, not when a payment screen opens. A
        /// reader that relies on the default therefore gets that earlier moment.
        /// </summary>
        public DateTime Activity_PaymentEntry_SelectedDate { get; set; } = DateTime.Now;
        public GetMOPResultRecord_1 Activity_PaymentEntry_SelectedMethod { get; set; }
        public MakePaymentResult_5 Activity_PaymentReview_Result { get; set; }
        public bool PaperlessEnrolling { get; set; }

        // internet
        public GetEquipmentResultRecord_1 Activity_InternetService_SelectedModem { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until set, unlike the collections around it.
        /// </summary>
        public Dictionary<GetEquipmentResultRecord_1, GetSpeedChangeResult_1> Activity_InternetService_ModemUpgrades { get; set; }
        public GetSpeedChangeResultRecord_1 Activity_InternetService_SelectedSpeed { get; set; }
        public string Activity_InternetService_SelectedMacAddress { get; set; } = "";

        // appointments
        public Appointments_GetScheduled_Data_1 Activity_AppointmentReschedule_OriginalSchedule { get; set; }
        public Appointments_GetScheduled_Included_1 Activity_AppointmentReschedule_OriginalScheduleTime { get; set; }
        public Scheduler_GetAvailableSchedule_Data_1 Activity_AppointmentReschedule_NewSchedule { get; set; }

        // my account
        public Identity_GetUser_Attributes_1 Fragment_MyAccount_ParentAccount { get; set; } = new Identity_GetUser_Attributes_1();
        /// <summary>
        /// The my-account objects start as empty instances, so reads before any fetch see empty
        /// fields rather than null.
        /// </summary>
        public Identity_GetUser_Included_1 Fragment_MyAccount_ParentAccountParentalControls { get; set; } = new Identity_GetUser_Included_1();
        public GetAccountInfoResult_1 Fragment_MyAccount_ParentAccountDetails { get; set; } = new GetAccountInfoResult_1();
        /// <summary>
        /// A KeyValuePair struct; before any write, both its Key and its Value are null.
        /// </summary>
        public KeyValuePair<Identity_GetUserChildren_Data_1, Identity_GetUserChildren_Included_1> Fragment_MyAccount_SelectedSubAccount { get; set; }

        // voicemail
        public int VoicemailBoxCount { get; set; }
        public string SelectedVoicemailBoxId { get; set; } = "";
        public string SelectedVoicemailBoxPhoneNumber { get; set; } = "";

        // pay-per-view
        public List<PPVEventData> AllPPVEvents { get; set; } = new List<PPVEventData>();
        /// <summary>
        /// Starts empty, like AllPPVEvents, so readers can iterate it before anything has been
        /// stored.
        /// </summary>
        public List<PPVEventData> OrderedPPVEvents { get; set; } = new List<PPVEventData>();
        public List<PPVEventData> AvailablePPVEvents { get; set; } = new List<PPVEventData>();
        public List<PPVIncluded> AllPPVEventShowtimes { get; set; } = new List<PPVIncluded>();
        public bool ReloadPPV { get; set; }

        // service locations
        public PaymentCenters_1_Data_1 SelectedServiceLocation { get; set; }
    }
}
