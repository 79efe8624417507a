using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Engage
{
    /// <summary>
    /// A rate group's internet rates.
    /// </summary>
    public class RateGroups_GetInternetRates_1
    {
        [JsonProperty ("data")]
        public List<RateGroups_GetInternetRates_Data_1> Data { get; set; } = new List<RateGroups_GetInternetRates_Data_1>();
    }

    /// <summary>
    /// One rate; Id is its service code with "/" written "_" and "+" written "-".
    /// </summary>
    public class RateGroups_GetInternetRates_Data_1
    {
        [JsonProperty ("type")]
        public string Type { get; set; } = "internetRate";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public RateGroups_GetInternetRates_Attributes_1 Attributes { get; set; } = new RateGroups_GetInternetRates_Attributes_1();
    }

    /// <summary>
    /// Price is a monthly price as text; Unlimited is 1 for a plan without a data cap.
    /// </summary>
    public class RateGroups_GetInternetRates_Attributes_1
    {
        [JsonProperty ("title")]
        public string Title { get; set; } = "";

        [JsonProperty ("price")]
        public string Price { get; set; } = "";

        [JsonProperty ("unlimited")]
        public int Unlimited { get; set; }
    }

    /// <summary>
    /// One plan's monthly price with Basic Plus TV, with Broadcast Basic TV and alone, as
    /// Config.ParseInternetRates pairs them; null where the rate group has no such rate.
    /// </summary>
    public class RateGroups_GetInternetRates_Data_Formatted_1
    {
        public string WithBasicPlus { get; set; }

        public string WithBroadcastBasic { get; set; }

        public string WithoutSubscription { get; set; }
    }
}
