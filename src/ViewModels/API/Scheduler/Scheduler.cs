using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Scheduler
{
    /// <summary>
    /// Open appointment slots from the start date on.
    /// </summary>
    public class Scheduler_GetAvailableSchedule_1
    {
        [JsonProperty ("data")]
        public List<Scheduler_GetAvailableSchedule_Data_1> Data { get; set; } = new List<Scheduler_GetAvailableSchedule_Data_1>();
    }

    /// <summary>
    /// One open slot; its Id names it when an appointment is moved there.
    /// </summary>
    public class Scheduler_GetAvailableSchedule_Data_1
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Scheduler_GetAvailableSchedule_Attributes_1 Attributes { get; set; } = new Scheduler_GetAvailableSchedule_Attributes_1();
    }

    public class Scheduler_GetAvailableSchedule_Attributes_1
    {
        /// <summary>
        /// "yyyyMMdd".
        /// </summary>
        [JsonProperty ("date")]
        public string Date { get; set; } = "";

        [JsonProperty ("window")]
        public string Window { get; set; } = "";
    }
}
