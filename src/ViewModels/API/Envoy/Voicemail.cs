/*
 * Models the voicemail reads: the box list and a single box, a box's settings, and the message
 * list and a single message. The single-item types wrap the same data records as the lists, so
 * code that handles a list entry handles a lone read too. Settings nest three groups, call
 * screening, call handling with per-condition ring rules, and caller ID, beside the time zone and
 * language tag. Every nested object and list starts allocated, so a missing key leaves an empty
 * default rather than null along a chain such as
 * Data.Attributes.CallHandlingSettings.RingPhoneCallHandling.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Envoy
{
    /// <summary>
    /// The account's voicemail record; nothing reads its contents.
    /// </summary>
    public class Voicemail_GetAccount_1
    {
    }

    public class Voicemail_GetBoxes_1
    {
        /// <summary>
        /// Empty when no boxes come back or the key is missing.
        /// </summary>
        [JsonProperty ("data")]
        public List<Voicemail_GetBoxes_Data_1> Data { get; set; } = new List<Voicemail_GetBoxes_Data_1>();
    }

    /// <summary>
    /// One box; the box list keeps entries whose Type is "voicemailBox".
    /// </summary>
    public class Voicemail_GetBoxes_Data_1
    {
        /// <summary>
        /// Starts as "", so entries that the answer gives without a type do not pass the
        /// "voicemailBox" check.
        /// </summary>
        [JsonProperty ("type")]
        public string Type { get; set; } = "";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Voicemail_GetBoxes_Attributes_1 Attributes { get; set; } = new Voicemail_GetBoxes_Attributes_1();
    }

    public class Voicemail_GetBoxes_Attributes_1
    {
        [JsonProperty ("phoneNumber")]
        public string PhoneNumber { get; set; } = "";

        /// <summary>
        /// Defaults to 0, so a missing count and a box with no unread messages look the same.
        /// </summary>
        [JsonProperty ("totalUnreadVoicemails")]
        public int TotalUnreadVoicemails { get; set; }

        /// <summary>
        /// Both e-mail flags read false when their keys are absent.
        /// </summary>
        [JsonProperty ("voicemailToEmailEnabled")]
        public bool VoicemailToEmailEnabled { get; set; }

        [JsonProperty ("voicemailKeepAfterEmail")]
        public bool VoicemailKeepAfterEmail { get; set; }
    }

    /// <summary>
    /// A single box, the same record as an entry of the box list.
    /// </summary>
    public class Voicemail_GetBox_1
    {
        /// <summary>
        /// Same record type as a list entry, so Type and Attributes read the same way.
        /// </summary>
        [JsonProperty ("data")]
        public Voicemail_GetBoxes_Data_1 Data { get; set; } = new Voicemail_GetBoxes_Data_1();
    }

    public class Voicemail_GetBoxSettings_1
    {
        [JsonProperty ("data")]
        public Voicemail_GetBoxSettings_Data_1 Data { get; set; } = new Voicemail_GetBoxSettings_Data_1();
    }

    /// <summary>
    /// Settings map no id or type here, only attributes.
    /// </summary>
    public class Voicemail_GetBoxSettings_Data_1
    {
        [JsonProperty ("attributes")]
        public Voicemail_GetBoxSettings_Attributes_1 Attributes { get; set; } = new Voicemail_GetBoxSettings_Attributes_1();
    }

    public class Voicemail_GetBoxSettings_Attributes_1
    {
        [JsonProperty ("callScreeningSettings")]
        public Voicemail_CallScreeningSettings_1 CallScreeningSettings { get; set; } = new Voicemail_CallScreeningSettings_1();

        [JsonProperty ("callHandlingSettings")]
        public Voicemail_CallHandlingSettings_1 CallHandlingSettings { get; set; } = new Voicemail_CallHandlingSettings_1();

        [JsonProperty ("callerIdConfig")]
        public Voicemail_CallerIdConfig_1 CallerIdConfig { get; set; } = new Voicemail_CallerIdConfig_1();

        [JsonProperty ("timeZone")]
        public string TimeZone { get; set; } = "";

        [JsonProperty ("languageTag")]
        public string LanguageTag { get; set; } = "";
    }

    public class Voicemail_CallScreeningSettings_1
    {
        /// <summary>
        /// The numbers on the custom screening list; empty when none are set.
        /// </summary>
        [JsonProperty ("customCallScreenList")]
        public List<Voicemail_CustomCallScreen_1> CustomCallScreenList { get; set; } = new List<Voicemail_CustomCallScreen_1>();

        [JsonProperty ("anonymousCallScreen")]
        public string AnonymousCallScreen { get; set; } = "";

        [JsonProperty ("tollFreeCallScreen")]
        public string TollFreeCallScreen { get; set; } = "";

        [JsonProperty ("defaultCallScreen")]
        public string DefaultCallScreen { get; set; } = "";
    }

    public class Voicemail_CustomCallScreen_1
    {
        [JsonProperty ("telephoneNumber")]
        public string TelephoneNumber { get; set; } = "";
    }

    public class Voicemail_CallHandlingSettings_1
    {
        [JsonProperty ("callWaitingEnabled")]
        public bool CallWaitingEnabled { get; set; }

        [JsonProperty ("doNotDisturbEnabled")]
        public bool DoNotDisturbEnabled { get; set; }

        [JsonProperty ("callHandlingOptionType")]
        public string CallHandlingOptionType { get; set; } = "";

        [JsonProperty ("ringPhoneCallHandling")]
        public Voicemail_RingPhoneCallHandling_1 RingPhoneCallHandling { get; set; } = new Voicemail_RingPhoneCallHandling_1();
    }

    /// <summary>
    /// The member name NoAnswerCalHandling is spelled as the settings screen reads it.
    /// </summary>
    public class Voicemail_RingPhoneCallHandling_1
    {
        /// <summary>
        /// The JSON key is spelled in full and only the C# member drops an "l", so renaming the
        /// member changes the screen's code, not the wire format.
        /// </summary>
        [JsonProperty ("noAnswerCallHandling")]
        public Voicemail_CallHandling_1 NoAnswerCalHandling { get; set; } = new Voicemail_CallHandling_1();

        /// <summary>
        /// Each condition, no answer, busy or unregistered, has its own object whose Type holds
        /// that condition's handling as text.
        /// </summary>
        [JsonProperty ("busyCallHandling")]
        public Voicemail_CallHandling_1 BusyCallHandling { get; set; } = new Voicemail_CallHandling_1();

        [JsonProperty ("unregisteredCallHandling")]
        public Voicemail_CallHandling_1 UnregisteredCallHandling { get; set; } = new Voicemail_CallHandling_1();
    }

    public class Voicemail_CallHandling_1
    {
        [JsonProperty ("type")]
        public string Type { get; set; } = "";
    }

    public class Voicemail_CallerIdConfig_1
    {
        /// <summary>
        /// Defaults to false, so a missing key reads as not visible.
        /// </summary>
        [JsonProperty ("externalCallerIdVisible")]
        public bool ExternalCallerIdVisible { get; set; }

        [JsonProperty ("callerIdNumber")]
        public string CallerIdNumber { get; set; } = "";
    }

    public class Voicemail_GetMessages_1
    {
        [JsonProperty ("data")]
        public List<Voicemail_GetMessages_Data_1> Data { get; set; } = new List<Voicemail_GetMessages_Data_1>();
    }

    /// <summary>
    /// Unlike a box record, a message maps no type key.
    /// </summary>
    public class Voicemail_GetMessages_Data_1
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Voicemail_GetMessages_Attributes_1 Attributes { get; set; } = new Voicemail_GetMessages_Attributes_1();
    }

    public class Voicemail_GetMessages_Attributes_1
    {
        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        [JsonProperty ("createdDate")]
        public long CreatedDate { get; set; }

        [JsonProperty ("fromNumber")]
        public string FromNumber { get; set; } = "";

        /// <summary>
        /// Whole seconds; for example 95 splits as 95 / 60 = 1 minute and 95 % 60 = 35 seconds,
        /// shown as 1:35.
        /// </summary>
        [JsonProperty ("lengthInSeconds")]
        public int LengthInSeconds { get; set; }
    }

    /// <summary>
    /// A single message, the same record as an entry of the message list.
    /// </summary>
    public class Voicemail_GetMessage_1
    {
        [JsonProperty ("data")]
        public Voicemail_GetMessages_Data_1 Data { get; set; } = new Voicemail_GetMessages_Data_1();
    }
}
