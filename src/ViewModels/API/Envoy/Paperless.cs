/*
 * Shapes the paperless calls in JSON:API form: a read that lists pending paperless e-mails, an
 * update that adds or removes one, and an enrolment body naming an account. Each body nests its
 * values as data, then attributes, and every property starts non-null, so a read with missing keys
 * yields "" or an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Envoy
{
    /// <summary>
    /// Pending paperless e-mails in JSON:API form: each item's type is "pendingPaperlessEmail"
    /// and its id is the address.
    /// </summary>
    public class Paperless_GetPendingPaperlessEmail_1
    {
        [JsonProperty ("data")]
        public List<Paperless_GetPendingPaperlessEmail_Data_1> Data { get; set; } = new List<Paperless_GetPendingPaperlessEmail_Data_1>();
    }

    public class Paperless_GetPendingPaperlessEmail_Data_1
    {
        /// <summary>
        /// Starts as "", so an entry that arrives without a type fails a check for
        /// "pendingPaperlessEmail".
        /// </summary>
        [JsonProperty ("type")]
        public string Type { get; set; } = "";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";
    }

    /// <summary>
    /// Adds (Status 1) or removes (Status 0) a pending paperless e-mail.
    /// </summary>
    public class Paperless_UpdatePendingPaperlessEmail_1
    {
        [JsonProperty ("data")]
        public Paperless_UpdatePendingPaperlessEmail_Data_1 Data { get; set; } = new Paperless_UpdatePendingPaperlessEmail_Data_1();
    }

    public class Paperless_UpdatePendingPaperlessEmail_Data_1
    {
        /// <summary>
        /// Has no type default, unlike most resources here; unless it is set, "" is sent.
        /// </summary>
        [JsonProperty ("type")]
        public string Type { get; set; } = "";

        [JsonProperty ("attributes")]
        public Paperless_UpdatePendingPaperlessEmail_Attributes_1 Attributes { get; set; } = new Paperless_UpdatePendingPaperlessEmail_Attributes_1();
    }

    public class Paperless_UpdatePendingPaperlessEmail_Attributes_1
    {
        [JsonProperty ("accountNumber")]
        public string AccountNumber { get; set; } = "";

        [JsonProperty ("email")]
        public string Email { get; set; } = "";

        /// <summary>
        /// Example: Status 1 with Email set adds that address for AccountNumber and Status 0
        /// removes it, so the int default 0, left unset, means removal.
        /// </summary>
        [JsonProperty ("status")]
        public int Status { get; set; }
    }

    public class Paperless_Enroll_1
    {
        [JsonProperty ("data")]
        public Paperless_Enroll_Data_1 Data { get; set; } = new Paperless_Enroll_Data_1();
    }

    public class Paperless_Enroll_Data_1
    {
        [JsonProperty ("attributes")]
        public Paperless_Enroll_Attributes_1 Attributes { get; set; } = new Paperless_Enroll_Attributes_1();
    }

    public class Paperless_Enroll_Attributes_1
    {
        [JsonProperty ("accountNumber")]
        public string AccountNumber { get; set; } = "";
    }
}
