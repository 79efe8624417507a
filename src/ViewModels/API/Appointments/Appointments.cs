/*
 * Maps the appointment service's JSON, whose members are lower case. Each entry in Data carries
 * its attributes and names its schedule through Relationships.Schedule.Data.Id. That Id matches
 * the Id of an entry in Included, which holds the schedule's date and window.
 * Appointments_SetScheduled_Data_1 is used both for that reference and for the data of a
 * reschedule or cancel body, so its type and id fields serve reads and writes alike. Nested
 * objects and lists start non-null, so a missing member leaves empty values instead of nulls.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Appointments
{
    /// <summary>
    /// The scheduled appointments, with their schedule windows under Included.
    /// </summary>
    public class Appointments_GetScheduled_1
    {
        [JsonProperty ("data")]
        public List<Appointments_GetScheduled_Data_1> Data { get; set; } = new List<Appointments_GetScheduled_Data_1>();

        [JsonProperty ("included")]
        public List<Appointments_GetScheduled_Included_1> Included { get; set; } = new List<Appointments_GetScheduled_Included_1>();
    }

    public class Appointments_GetScheduled_Data_1
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Appointments_GetScheduled_Attributes_1 Attributes { get; set; } = new Appointments_GetScheduled_Attributes_1();

        [JsonProperty ("relationships")]
        public Appointments_GetScheduled_Relationships_1 Relationships { get; set; } = new Appointments_GetScheduled_Relationships_1();
    }

    public class Appointments_GetScheduled_Attributes_1
    {
        [JsonProperty ("problemCodeDescription")]
        public string ProblemCodeDescription { get; set; } = "";

        /// <summary>
        /// Kept as the server's text; nothing here parses it.
        /// </summary>
        [JsonProperty ("appointmentDate")]
        public string AppointmentDate { get; set; } = "";

        /// <summary>
        /// Both flags read as false when the server omits them.
        /// </summary>
        [JsonProperty ("canCancel")]
        public bool CanCancel { get; set; }

        [JsonProperty ("canReschedule")]
        public bool CanReschedule { get; set; }

        /// <summary>
        /// Passed on to the scheduler's open-slot search with Points.
        /// </summary>
        [JsonProperty ("qCode")]
        public string qCode { get; set; } = "";

        [JsonProperty ("points")]
        public string Points { get; set; } = "";
    }

    public class Appointments_GetScheduled_Relationships_1
    {
        [JsonProperty ("schedule")]
        public Appointments_GetScheduled_Relationship_1 Schedule { get; set; } = new Appointments_GetScheduled_Relationship_1();
    }

    /// <summary>
    /// Names the appointment's schedule, an entry of Included, by its Id.
    /// </summary>
    public class Appointments_GetScheduled_Relationship_1
    {
        /// <summary>
        /// The write-side type, so a reference read here can be placed in an
        /// Appointments_SetScheduled_1 body as it is.
        /// </summary>
        [JsonProperty ("data")]
        public Appointments_SetScheduled_Data_1 Data { get; set; } = new Appointments_SetScheduled_Data_1();
    }

    public class Appointments_GetScheduled_Included_1
    {
        /// <summary>
        /// The value an appointment's schedule reference carries in its Id.
        /// </summary>
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Appointments_GetScheduled_IncludedAttributes_1 Attributes { get; set; } = new Appointments_GetScheduled_IncludedAttributes_1();
    }

    public class Appointments_GetScheduled_IncludedAttributes_1
    {
        /// <summary>
        /// "yyyy-MM-dd".
        /// </summary>
        [JsonProperty ("date")]
        public string Date { get; set; } = "";

        /// <summary>
        /// Text as sent; it is not split into start and end here.
        /// </summary>
        [JsonProperty ("window")]
        public string Window { get; set; } = "";
    }

    /// <summary>
    /// Body of a reschedule or cancel (and the reschedule's answer): the schedule named, and the
    /// reason ("16" for a customer's cancel).
    /// </summary>
    public class Appointments_SetScheduled_1
    {
        [JsonProperty ("data")]
        public Appointments_SetScheduled_Data_1 Data { get; set; } = new Appointments_SetScheduled_Data_1();

        /// <summary>
        /// A default Meta serializes with an empty reason.
        /// </summary>
        [JsonProperty ("meta")]
        public Appointments_SetScheduled_Meta_1 Meta { get; set; } = new Appointments_SetScheduled_Meta_1();
    }

    public class Appointments_SetScheduled_Data_1
    {
        /// <summary>
        /// Travels with Id, naming the kind of the referenced resource.
        /// </summary>
        [JsonProperty ("type")]
        public string Type { get; set; } = "";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";
    }

    public class Appointments_SetScheduled_Meta_1
    {
        /// <summary>
        /// A string, so "16" goes out quoted rather than as a number.
        /// </summary>
        [JsonProperty ("reason")]
        public string Reason { get; set; } = "";
    }
}
