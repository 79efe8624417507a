/*
 * Declares the JSON shapes of the account calls: account details, phone updates, a license key
 * lookup, security questions, text alert settings and flash messages. Requests build on
 * BaseRequestViewModel, so each body carries AccountNumber beside its own fields, and results
 * build on BaseResultViewModel for ReturnStatus and ReturnMessage. Each JsonProperty name is what
 * goes over the wire, so renaming a C# property leaves the call unchanged but changing an
 * attribute changes it. Strings and lists start empty, so a member the server leaves out reads as
 * empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    #region Account info

    /// <summary>
    /// The account's service and billing addresses, phones and flags. BillHandling "E" means
    /// paperless billing.
    /// </summary>
    public class GetAccountInfoResult_1 : BaseResultViewModel
    {
        /// <summary>
        /// Declared here because BaseResultViewModel has no AccountNumber; only requests inherit
        /// one.
        /// </summary>
        [JsonProperty ("AccountNumber")]
        public string AccountNumber { get; set; } = "";

        /// <summary>
        /// Address1 to Address4 are loose text lines, with Zip kept apart; a line the server omits
        /// stays an empty string.
        /// </summary>
        [JsonProperty ("Address1")]
        public string Address1 { get; set; } = "";

        [JsonProperty ("Address2")]
        public string Address2 { get; set; } = "";

        [JsonProperty ("Address3")]
        public string Address3 { get; set; } = "";

        [JsonProperty ("Address4")]
        public string Address4 { get; set; } = "";

        [JsonProperty ("Zip")]
        public string Zip { get; set; } = "";

        [JsonProperty ("BillAddress1")]
        public string BillAddress1 { get; set; } = "";

        [JsonProperty ("BillAddress2")]
        public string BillAddress2 { get; set; } = "";

        [JsonProperty ("BillAddress3")]
        public string BillAddress3 { get; set; } = "";

        [JsonProperty ("BillAddress4")]
        public string BillAddress4 { get; set; } = "";

        [JsonProperty ("HomePhone")]
        public string HomePhone { get; set; } = "";

        [JsonProperty ("TextPhone")]
        public string TextPhone { get; set; } = "";

        [JsonProperty ("RateGroup")]
        public string RateGroup { get; set; } = "";

        /// <summary>
        /// Kept as text, so whatever value arrives is stored without being read as a bool.
        /// </summary>
        [JsonProperty ("PPVCapable")]
        public string PPVCapable { get; set; } = "";

        [JsonProperty ("BillHandling")]
        public string BillHandling { get; set; } = "";
    }

    public class SetHomePhoneRequest_1 : BaseRequestViewModel
    {
        /// <summary>
        /// The body is this field plus the inherited AccountNumber; SetTextPhoneRequest_1 has the
        /// same shape for TextPhone.
        /// </summary>
        [JsonProperty ("NewHomePhone")]
        public string NewHomePhone { get; set; } = "";
    }

    public class SetTextPhoneRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("NewTextPhone")]
        public string NewTextPhone { get; set; } = "";
    }

    #endregion

    #region F-Secure

    public class GetFSecureLicenseRequest : BaseRequestViewModel
    {
        [JsonProperty ("UserName")]
        public string UserName { get; set; } = "";
    }

    /// <summary>
    /// Holds the key alone beside the base status fields; an omitted key stays empty.
    /// </summary>
    public class GetFSecureLicenseResult : BaseResultViewModel
    {
        [JsonProperty ("LicenseKey")]
        public string LicenseKey { get; set; } = "";
    }

    #endregion

    #region Security questions

    /// <summary>
    /// The chosen questions and answers, with the valid choices for each section in its own list.
    /// </summary>
    public class GetSecurityQuestionResult_1 : BaseResultViewModel
    {
        /// <summary>
        /// Each section pairs one chosen question with its answer.
        /// </summary>
        [JsonProperty ("Section1Question")]
        public string Section1Question { get; set; } = "";

        [JsonProperty ("Section1Answer")]
        public string Section1Answer { get; set; } = "";

        [JsonProperty ("Section2Question")]
        public string Section2Question { get; set; } = "";

        [JsonProperty ("Section2Answer")]
        public string Section2Answer { get; set; } = "";

        /// <summary>
        /// Valid Section1 choices; RecordId1Sequence holds those for Section2, and an absent array
        /// leaves an empty list.
        /// </summary>
        [JsonProperty ("RecordIdSequence")]
        public List<GetSecurityQuestionResultRecord_1> RecordIdSequence { get; set; } = new List<GetSecurityQuestionResultRecord_1>();

        [JsonProperty ("RecordId1Sequence")]
        public List<GetSecurityQuestionResultRecord1_1> RecordId1Sequence { get; set; } = new List<GetSecurityQuestionResultRecord1_1>();
    }

    public class GetSecurityQuestionResultRecord_1
    {
        [JsonProperty ("Section1ValidQuestion")]
        public string Section1ValidQuestion { get; set; } = "";
    }

    public class GetSecurityQuestionResultRecord1_1
    {
        [JsonProperty ("Section2ValidQuestion")]
        public string Section2ValidQuestion { get; set; } = "";
    }

    public class SetSecurityQuestionRequest_1 : BaseRequestViewModel
    {
        /// <summary>
        /// Matches the result's four fields name for name, so the chosen questions and answers can
        /// be copied over one for one.
        /// </summary>
        [JsonProperty ("Section1Question")]
        public string Section1Question { get; set; } = "";

        [JsonProperty ("Section1Answer")]
        public string Section1Answer { get; set; } = "";

        [JsonProperty ("Section2Question")]
        public string Section2Question { get; set; } = "";

        [JsonProperty ("Section2Answer")]
        public string Section2Answer { get; set; } = "";
    }

    #endregion

    #region Text alerts

    public class GetTextSettingsResult_1 : BaseResultViewModel
    {
        [JsonProperty ("RecordIdSequence")]
        public List<GetTextSettingsResultRecord_1> RecordIdSequence { get; set; } = new List<GetTextSettingsResultRecord_1>();
    }

    /// <summary>
    /// One text alert; Status "A" is on, "I" is off.
    /// </summary>
    public class GetTextSettingsResultRecord_1
    {
        /// <summary>
        /// Identifies the alert when SetTextSettingRequest_1 sends it back; an omitted number reads
        /// as 0.
        /// </summary>
        [JsonProperty ("SeqNumber")]
        public int SeqNumber { get; set; }

        [JsonProperty ("Description")]
        public string Description { get; set; } = "";

        [JsonProperty ("Status")]
        public string Status { get; set; } = "";
    }

    public class SetTextSettingRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("SeqNumber")]
        public int SeqNumber { get; set; }

        /// <summary>
        /// Same name and type as the record's Status, which uses "A" for on and "I" for off.
        /// </summary>
        [JsonProperty ("Status")]
        public string Status { get; set; } = "";
    }

    #endregion

    #region Flash messages

    /// <summary>
    /// No screen reads the flash messages yet, so only the status is kept.
    /// </summary>
    public class GetFlashMessageResult_1 : BaseResultViewModel
    {
    }

    #endregion
}
