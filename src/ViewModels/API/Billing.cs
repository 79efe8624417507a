/*
 * Declares the JSON shapes of the billing calls: balances and bills, payment info and history,
 * transactions, one-time and scheduled payments, autopay enrollment and saved methods of payment.
 * Requests add fields to BaseRequestViewModel's AccountNumber, and results add fields to
 * BaseResultViewModel's ReturnStatus and ReturnMessage. The JsonProperty names, many of them upper
 * case, are the server's spellings. Money, dates and flags are all strings, so parsing and
 * formatting fall to the code using these types, and lists start empty so a missing array reads as
 * no records.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    #region Billing info

    /// <summary>
    /// Balances, autopay enrollment and the account's bills. Amounts and dates are text.
    /// </summary>
    public class GetBillingInfoResult_1 : BaseResultViewModel
    {
        /// <summary>
        /// Text; the GetSafeUSCurrency and GetSafeDecimal string extensions turn such amounts into
        /// decimals.
        /// </summary>
        [JsonProperty ("Calculated_Balance")]
        public string Calculated_Balance { get; set; } = "";

        [JsonProperty ("Balance_1to30_Amount")]
        public string Balance_1to30_Amount { get; set; } = "";

        /// <summary>
        /// Text; Date.GetDateTimeNullable reads it and gives null for an empty value.
        /// </summary>
        [JsonProperty ("Balance_1to30_DueDate")]
        public string Balance_1to30_DueDate { get; set; } = "";

        [JsonProperty ("Delinquent_Balance")]
        public string Delinquent_Balance { get; set; } = "";

        /// <summary>
        /// Pairs with AutoPay_MOPSeq the same way CreateRecurRequest_1 pairs MOPCode with MOPSeq.
        /// </summary>
        [JsonProperty ("AutoPay_MOP")]
        public string AutoPay_MOP { get; set; } = "";

        [JsonProperty ("AutoPay_MOPSeq")]
        public string AutoPay_MOPSeq { get; set; } = "";

        [JsonProperty ("MaxScheduleDate")]
        public string MaxScheduleDate { get; set; } = "";

        /// <summary>
        /// Starts empty, so an absent array reads as no bills rather than null.
        /// </summary>
        [JsonProperty ("RecordIdSequence")]
        public List<GetBillingInfoResultRecord> RecordIdSequence { get; set; } = new List<GetBillingInfoResultRecord>();
    }

    /// <summary>
    /// One bill, newest first. BILLEDDATE is "MM/dd/yy".
    /// </summary>
    public class GetBillingInfoResultRecord
    {
        /// <summary>
        /// MM/dd/yy is one of the exact formats Date tries, so it parses without the culture
        /// fallback.
        /// </summary>
        [JsonProperty ("BILLEDDATE")]
        public string BILLEDDATE { get; set; } = "";

        /// <summary>
        /// Text like BILLTO; no format is fixed for either here.
        /// </summary>
        [JsonProperty ("BILLFROM")]
        public string BILLFROM { get; set; } = "";

        [JsonProperty ("BILLTO")]
        public string BILLTO { get; set; } = "";

        [JsonProperty ("AMOUNTDUE")]
        public string AMOUNTDUE { get; set; } = "";

        [JsonProperty ("PROCESSNBR")]
        public string PROCESSNBR { get; set; } = "";
    }

    public class DownloadBillAsPDFRequest : BaseRequestViewModel
    {
        /// <summary>
        /// The wire name states the format: four-digit year, month and day with no separators, also
        /// among Date's formats.
        /// </summary>
        [JsonProperty ("YYYYMMDD")]
        public string YYYYMMDD { get; set; } = "";
    }

    #endregion

    #region Payment info and history

    public class GetPaymentInfoResult_2 : BaseResultViewModel
    {
        [JsonProperty ("LastPaymentDate")]
        public string LastPaymentDate { get; set; } = "";

        [JsonProperty ("LastPaymentAmount")]
        public string LastPaymentAmount { get; set; } = "";

        /// <summary>
        /// One text total, apart from the per-payment records in RecordIdSequence.
        /// </summary>
        [JsonProperty ("TotalPendingPayments")]
        public string TotalPendingPayments { get; set; } = "";

        /// <summary>
        /// Payments in progress.
        /// </summary>
        [JsonProperty ("RecordIdSequence")]
        public List<GetPaymentInfoResultRecord_2> RecordIdSequence { get; set; } = new List<GetPaymentInfoResultRecord_2>();
    }

    public class GetPaymentInfoResultRecord_2
    {
        [JsonProperty ("Amount")]
        public string Amount { get; set; } = "";

        [JsonProperty ("MOPDescription")]
        public string MOPDescription { get; set; } = "";
    }

    /// <summary>
    /// The payment history call's result; same shape as GetPaymentHistoryResult.
    /// </summary>
    public class GetPaymentHistoryResult_1 : GetPaymentHistoryResult
    {
    }

    /// <summary>
    /// One payment of a bill after its history records are merged, as the bill history shows it.
    /// </summary>
    public class PaymentHistoryResultRecordNormalized : PaymentHistoryResultRecord
    {
    }

    public class GetTransactionsResult_1 : BaseResultViewModel
    {
        [JsonProperty ("RecordIdSequence")]
        public List<GetTransactionsResultRecord_1> RecordIdSequence { get; set; } = new List<GetTransactionsResultRecord_1>();
    }

    public class GetTransactionsResultRecord_1
    {
        [JsonProperty ("DESCRIPTION")]
        public string DESCRIPTION { get; set; } = "";

        [JsonProperty ("TRANSACTIONDATE")]
        public string TRANSACTIONDATE { get; set; } = "";

        /// <summary>
        /// Text like every amount here; any sign comes through as sent.
        /// </summary>
        [JsonProperty ("AMOUNT")]
        public string AMOUNT { get; set; } = "";
    }

    #endregion

    #region Payments

    /// <summary>
    /// PaymentAmount is "0.00" without a currency sign, PaymentDate "MMddyy", From "WEB".
    /// </summary>
    public class MakePaymentRequest_5 : BaseRequestViewModel
    {
        [JsonProperty ("ID")]
        public string ID { get; set; } = "";

        [JsonProperty ("MOPAccountNumber")]
        public string MOPAccountNumber { get; set; } = "";

        /// <summary>
        /// For example, decimal 12.5 formatted with "0.00" under the invariant culture gives
        /// "12.50".
        /// </summary>
        [JsonProperty ("PaymentAmount")]
        public string PaymentAmount { get; set; } = "";

        [JsonProperty ("From")]
        public string From { get; set; } = "";

        /// <summary>
        /// Date's exact formats include MMyy but not MMddyy.
        /// </summary>
        [JsonProperty ("PaymentDate")]
        public string PaymentDate { get; set; } = "";
    }

    public class MakePaymentResult_5 : BaseResultViewModel
    {
        /// <summary>
        /// Starts empty and stays so when the server omits it.
        /// </summary>
        [JsonProperty ("AuthorizationCode")]
        public string AuthorizationCode { get; set; } = "";
    }

    /// <summary>
    /// Adds no fields, so its body is AccountNumber alone.
    /// </summary>
    public class MakePaymentRequest_4 : BaseRequestViewModel
    {
    }

    /// <summary>
    /// Only the inherited ReturnStatus and ReturnMessage come back.
    /// </summary>
    public class MakePaymentResult_4 : BaseResultViewModel
    {
    }

    public class GetScheduledPaymentResult_1 : BaseResultViewModel
    {
        /// <summary>
        /// Starts empty, so no scheduled payments reads as an empty list.
        /// </summary>
        [JsonProperty ("RecordIdSequence")]
        public List<GetScheduledPaymentResultRecord_1> RecordIdSequence { get; set; } = new List<GetScheduledPaymentResultRecord_1>();
    }

    /// <summary>
    /// An empty EXPIREDATE marks a bank account, otherwise a card. SCHEDULEDDATE is "MM/dd/yy".
    /// </summary>
    public class GetScheduledPaymentResultRecord_1
    {
        [JsonProperty ("AMOUNT")]
        public string AMOUNT { get; set; } = "";

        [JsonProperty ("MOPNUMBER")]
        public string MOPNUMBER { get; set; } = "";

        /// <summary>
        /// The card test is emptiness alone, so the value's format doesn't matter for it.
        /// </summary>
        [JsonProperty ("EXPIREDATE")]
        public string EXPIREDATE { get; set; } = "";

        [JsonProperty ("SCHEDULEDDATE")]
        public string SCHEDULEDDATE { get; set; } = "";

        [JsonProperty ("REFCODE")]
        public string REFCODE { get; set; } = "";
    }

    /// <summary>
    /// ScheduledDate is the record's SCHEDULEDDATE without slashes.
    /// </summary>
    public class CancelScheduledPaymentRequest_1 : BaseRequestViewModel
    {
        /// <summary>
        /// Removing the slashes turns MM/dd/yy into MMddyy, the same pattern MakePaymentRequest_5
        /// uses for PaymentDate.
        /// </summary>
        [JsonProperty ("ScheduledDate")]
        public string ScheduledDate { get; set; } = "";

        /// <summary>
        /// The record's REFCODE, sent back with its date.
        /// </summary>
        [JsonProperty ("RefCode")]
        public string RefCode { get; set; } = "";
    }

    /// <summary>
    /// Enrolls the method (MOP_RECUR, SEQ_RECUR) in autopay.
    /// </summary>
    public class CreateRecurRequest_1 : BaseRequestViewModel
    {
        /// <summary>
        /// Sent as a pair with MOPSeq, both as text.
        /// </summary>
        [JsonProperty ("MOPCode")]
        public string MOPCode { get; set; } = "";

        [JsonProperty ("MOPSeq")]
        public string MOPSeq { get; set; } = "";
    }

    /// <summary>
    /// Same fields and wire names as CreateRecurRequest_1; the two differ only in type name.
    /// </summary>
    public class CancelRecurRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("MOPCode")]
        public string MOPCode { get; set; } = "";

        [JsonProperty ("MOPSeq")]
        public string MOPSeq { get; set; } = "";
    }

    #endregion

    #region Methods of payment

    /// <summary>
    /// Saved methods and which one autopay uses.
    /// </summary>
    public class GetMOPResult_1 : BaseResultViewModel
    {
        /// <summary>
        /// AutoPayMOP, AutoPayMOPSeq and AutoPayMOPNumber arrive as text and stay empty when the
        /// server omits them.
        /// </summary>
        [JsonProperty ("AutoPayMOP")]
        public string AutoPayMOP { get; set; } = "";

        [JsonProperty ("AutoPayMOPSeq")]
        public string AutoPayMOPSeq { get; set; } = "";

        [JsonProperty ("AutoPayMOPNumber")]
        public string AutoPayMOPNumber { get; set; } = "";

        [JsonProperty ("RecordIdSequence")]
        public List<GetMOPResultRecord_1> RecordIdSequence { get; set; } = new List<GetMOPResultRecord_1>();
    }

    /// <summary>
    /// Save and CreateRecur are "Y"/"N"; ExpirationDate is "MMyy".
    /// </summary>
    public class CreateCCMopRequest_2 : BaseRequestViewModel
    {
        [JsonProperty ("CreditCardNumber")]
        public string CreditCardNumber { get; set; } = "";

        /// <summary>
        /// MMyy, e.g. month 7 with the two-digit year key "27" from Date.GetTwoDigitYears gives
        /// "0727".
        /// </summary>
        [JsonProperty ("ExpirationDate")]
        public string ExpirationDate { get; set; } = "";

        /// <summary>
        /// Strings, so a bool has to be written as "Y" or "N" before it goes here; CreateRecur
        /// follows the same rule.
        /// </summary>
        [JsonProperty ("Save")]
        public string Save { get; set; } = "";

        [JsonProperty ("CreateRecur")]
        public string CreateRecur { get; set; } = "";
    }

    public class CreateCCMopResult_2 : BaseResultViewModel
    {
    }

    /// <summary>
    /// BankAccountType is "checking" or "saving".
    /// </summary>
    public class CreateDDMopRequest_2 : BaseRequestViewModel
    {
        [JsonProperty ("BankAccountNumber")]
        public string BankAccountNumber { get; set; } = "";

        /// <summary>
        /// Free text: nothing here limits it to those two words.
        /// </summary>
        [JsonProperty ("BankAccountType")]
        public string BankAccountType { get; set; } = "";

        [JsonProperty ("BankRoutingNumber")]
        public string BankRoutingNumber { get; set; } = "";

        /// <summary>
        /// A field the card request lacks; it is sent as given.
        /// </summary>
        [JsonProperty ("Nickname")]
        public string Nickname { get; set; } = "";

        [JsonProperty ("Save")]
        public string Save { get; set; } = "";

        [JsonProperty ("CreateRecur")]
        public string CreateRecur { get; set; } = "";
    }

    public class CreateDDMopResult_2 : BaseResultViewModel
    {
    }

    /// <summary>
    /// Adds no fields; ChangeCCRequest_2 is the type that carries the card and its new expiry.
    /// </summary>
    public class ChangeCCRequest_1 : BaseRequestViewModel
    {
    }

    /// <summary>
    /// Changes a card's expiry; ExpirationDate is "MMyy".
    /// </summary>
    public class ChangeCCRequest_2 : BaseRequestViewModel
    {
        [JsonProperty ("MOPCode")]
        public string MOPCode { get; set; } = "";

        [JsonProperty ("MOPSeq")]
        public string MOPSeq { get; set; } = "";

        /// <summary>
        /// MOPCode, MOPSeq and MOPAccountNumber name the card together, and ExpirationDate is the
        /// new value in MMyy.
        /// </summary>
        [JsonProperty ("MOPAccountNumber")]
        public string MOPAccountNumber { get; set; } = "";

        [JsonProperty ("ExpirationDate")]
        public string ExpirationDate { get; set; } = "";
    }

    /// <summary>
    /// Status "I" removes the method.
    /// </summary>
    public class SetMOPStatusRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("ID")]
        public string ID { get; set; } = "";

        [JsonProperty ("MOPNumber")]
        public string MOPNumber { get; set; } = "";

        /// <summary>
        /// The same letter "I" that turns a text alert off in the account types.
        /// </summary>
        [JsonProperty ("Status")]
        public string Status { get; set; } = "";
    }

    #endregion
}
