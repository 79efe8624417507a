using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    #region Internet equipment

    /// <summary>
    /// The account's internet equipment. AccountCanUpdate "Y" lets the account change speed.
    /// </summary>
    public class GetEquipmentResult_1 : BaseResultViewModel
    {
        [JsonProperty ("AccountCanUpdate")]
        public string AccountCanUpdate { get; set; } = "";

        [JsonProperty ("RecordIdSequence")]
        public List<GetEquipmentResultRecord_1> RecordIdSequence { get; set; } = new List<GetEquipmentResultRecord_1>();
    }

    /// <summary>
    /// One modem and its service. MACAddress is twelve hex digits without separators, Rate a
    /// monthly price as text, ItemCanUpdate "Y" when its speed can change.
    /// </summary>
    public class GetEquipmentResultRecord_1
    {
        [JsonProperty ("MACAddress")]
        public string MACAddress { get; set; } = "";

        [JsonProperty ("DocsisVersion")]
        public string DocsisVersion { get; set; } = "";

        [JsonProperty ("ServiceCode")]
        public string ServiceCode { get; set; } = "";

        [JsonProperty ("ServiceCodeDesc")]
        public string ServiceCodeDesc { get; set; } = "";

        [JsonProperty ("Rate")]
        public string Rate { get; set; } = "";

        [JsonProperty ("ItemCanUpdate")]
        public string ItemCanUpdate { get; set; } = "";
    }

    /// <summary>
    /// No screen reads version 2; only the status is kept.
    /// </summary>
    public class GetEquipmentResult_2 : BaseResultViewModel
    {
    }

    #endregion

    #region Other equipment

    /// <summary>
    /// No screen reads the set-tops; only the status is kept.
    /// </summary>
    public class GetSettopResult_1 : BaseResultViewModel
    {
    }

    /// <summary>
    /// No screen reads the EDTA check; only the status is kept.
    /// </summary>
    public class HasEDTAResult_1 : BaseResultViewModel
    {
    }

    /// <summary>
    /// No screen reads the phone (MTA) equipment; only the status is kept.
    /// </summary>
    public class GetMtaEquipmentResult_1 : BaseResultViewModel
    {
    }

    #endregion

    #region Equipment locations

    public class GetEquipmentLocationResult_1 : BaseResultViewModel
    {
        [JsonProperty ("RecordIdSequence")]
        public List<GetEquipmentLocationResultRecord_1> RecordIdSequence { get; set; } = new List<GetEquipmentLocationResultRecord_1>();
    }

    /// <summary>
    /// One device of the My Equipment list: what it is, its MAC address and serial number, and
    /// where in the home it stands.
    /// </summary>
    public class GetEquipmentLocationResultRecord_1
    {
        [JsonProperty ("ItemDesc")]
        public string ItemDesc { get; set; } = "";

        [JsonProperty ("MACAddress")]
        public string MACAddress { get; set; } = "";

        [JsonProperty ("SerialNumber")]
        public string SerialNumber { get; set; } = "";

        [JsonProperty ("Location")]
        public string Location { get; set; } = "";
    }

    #endregion
}
