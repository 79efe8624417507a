/*
 * Request and result shapes for changing a modem's internet speed, serialized with Newtonsoft
 * under the JSON names in the attributes. A get request names one modem by MAC address and is
 * answered with the possible from/to service changes and their prices. A set request sends back
 * the service, campaign code and campaign group of one such change, under the same names a result
 * record uses, together with the same MAC address. Both results carry only the base status beyond
 * the list of changes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    #region Speed change

    /// <summary>
    /// AccountNumber comes from the base request; the MAC address narrows the answer to one modem's
    /// options.
    /// </summary>
    public class GetSpeedChangeRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("MACAddress")]
        public string MACAddress { get; set; } = "";
    }

    /// <summary>
    /// The speeds one modem can change to.
    /// </summary>
    public class GetSpeedChangeResult_1 : BaseResultViewModel
    {
        /// <summary>
        /// Empty rather than null when the answer omits it, so screens can iterate without a check.
        /// </summary>
        [JsonProperty ("RecordIdSequence")]
        public List<GetSpeedChangeResultRecord_1> RecordIdSequence { get; set; } = new List<GetSpeedChangeResultRecord_1>();
    }

    /// <summary>
    /// One possible change from the current service to another. Rates are monthly prices as text;
    /// ServiceCodeDesc reads like "100 Mbps/10 Mbps" (download/upload). A non-empty Msg means the
    /// change can't be ordered in the app.
    /// </summary>
    public class GetSpeedChangeResultRecord_1
    {
        [JsonProperty ("FromServiceCode")]
        public string FromServiceCode { get; set; } = "";

        [JsonProperty ("FromServiceCodeDesc")]
        public string FromServiceCodeDesc { get; set; } = "";

        [JsonProperty ("FromCampaignCode")]
        public string FromCampaignCode { get; set; } = "";

        [JsonProperty ("FromCampaignGroup")]
        public string FromCampaignGroup { get; set; } = "";

        [JsonProperty ("FromRate")]
        public string FromRate { get; set; } = "";

        [JsonProperty ("ToServiceCode")]
        public string ToServiceCode { get; set; } = "";

        [JsonProperty ("ToServiceCodeDesc")]
        public string ToServiceCodeDesc { get; set; } = "";

        [JsonProperty ("ToCampaignCode")]
        public string ToCampaignCode { get; set; } = "";

        [JsonProperty ("ToCampaignGroup")]
        public string ToCampaignGroup { get; set; } = "";

        [JsonProperty ("ToRate")]
        public string ToRate { get; set; } = "";

        [JsonProperty ("Savings")]
        public string Savings { get; set; } = "";

        [JsonProperty ("Msg")]
        public string Msg { get; set; } = "";
    }

    /// <summary>
    /// Codes only, with no descriptions or rates; each From/To field matches the same-named field
    /// of a GetSpeedChangeResultRecord_1.
    /// </summary>
    public class SetSpeedChangeRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("MACAddress")]
        public string MACAddress { get; set; } = "";

        [JsonProperty ("FromServiceCode")]
        public string FromServiceCode { get; set; } = "";

        [JsonProperty ("FromCampaignCode")]
        public string FromCampaignCode { get; set; } = "";

        [JsonProperty ("FromCampaignGroup")]
        public string FromCampaignGroup { get; set; } = "";

        [JsonProperty ("ToServiceCode")]
        public string ToServiceCode { get; set; } = "";

        [JsonProperty ("ToCampaignCode")]
        public string ToCampaignCode { get; set; } = "";

        [JsonProperty ("ToCampaignGroup")]
        public string ToCampaignGroup { get; set; } = "";
    }

    /// <summary>
    /// Nothing beyond the base status comes back, so ReturnStatus and ReturnMessage are all a
    /// screen can check after ordering.
    /// </summary>
    public class SetSpeedChangeResult_1 : BaseResultViewModel
    {
    }

    #endregion

    #region Speed rates

    /// <summary>
    /// No screen reads the speed rates; only the status is kept.
    /// </summary>
    public class GetSpeedRatesResult_1 : BaseResultViewModel
    {
    }

    #endregion
}
