/*
 * Plain data classes that Newtonsoft.Json fills from JSON GET responses: a method-of-payment
 * record, and a payment history result that holds a through-date and a list of transaction
 * records. Every string property starts as an empty string and the list starts empty, so a key
 * missing from the JSON leaves those defaults instead of null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;



namespace SolraFen.ViewModels.API
{
    #region  GET Response

    public class GetMOPResultRecord_1
    {
        /// <summary>
        /// Each JsonProperty gives the exact JSON key, so renaming a C# property or applying a
        /// naming strategy does not change which key it binds to.
        /// </summary>
        [JsonProperty ("ID")]
        public string ID { get; set; } = "";

        [JsonProperty ("MOPNUMBER")]
        public string MOPNUMBER { get; set; } = "";

        [JsonProperty ("NICKNAME")]
        public string NICKNAME { get; set; } = "";

        [JsonProperty ("STATUS_1T")]
        public string STATUS_1T { get; set; } = "";

        [JsonProperty ("MOP_1T")]
        public string MOP_1T { get; set; } = "";

        [JsonProperty ("SEQ_1T")]
        public string SEQ_1T { get; set; } = "";

        [JsonProperty ("STATUS_RECUR")]
        public string STATUS_RECUR { get; set; } = "";

        [JsonProperty ("MOP_RECUR")]
        public string MOP_RECUR { get; set; } = "";

        [JsonProperty ("SEQ_RECUR")]
        public string SEQ_RECUR { get; set; } = "";

        [JsonProperty ("EXPIREDATE")]
        public string EXPIREDATE { get; set; } = "";
    }



    public class GetPaymentHistoryResult : BaseResultViewModel
    {
        [JsonProperty ("PaymentThruDate")]
        public string PaymentThruDate { get; set; } = "";

        /// <summary>
        /// Starts as an empty list, so callers can iterate it even when the response has no such
        /// key.
        /// </summary>
        [JsonProperty ("RecordIdSequence")]
        public List<PaymentHistoryResultRecord> RecordIdSequence { get; set; } = new List<PaymentHistoryResultRecord>();
    }

    public class PaymentHistoryResultRecord
    {
        /// <summary>
        /// Amounts and dates stay strings exactly as received, and no parsing into numbers or dates
        /// happens here.
        /// </summary>
        [JsonProperty ("Amount")]
        public string Amount { get; set; } = "";

        [JsonProperty ("Description")]
        public string Description { get; set; } = "";

        [JsonProperty ("MOP")]
        public string MOP { get; set; } = "";

        [JsonProperty ("AdjCode")]
        public string AdjCode { get; set; } = "";

        [JsonProperty ("BillProcessNumber")]
        public string BillProcessNumber { get; set; } = "";

        [JsonProperty ("AuditDate")]
        public string AuditDate { get; set; } = "";

        [JsonProperty ("TransactionDate")]
        public string TransactionDate { get; set; } = "";

        [JsonProperty ("ControlNumber")]
        public string ControlNumber { get; set; } = "";

        [JsonProperty ("Seq")]
        public string Seq { get; set; } = "";
    }
}

#endregion
