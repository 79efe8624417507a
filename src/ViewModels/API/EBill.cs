/*
 * Models the e-bill calls for Newtonsoft: a result listing the account's bill e-mail addresses, a
 * request that sets bill handling, and a request that applies Function to one address. Strings
 * start as "" and the list starts empty, so a key missing from the JSON leaves that default rather
 * than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    public class GetEBillEmailAddressResult_1 : BaseResultViewModel
    {
        [JsonProperty ("RecordIdSequence")]
        public List<GetEBillEmailAddressResultRecord_1> RecordIdSequence { get; set; } = new List<GetEBillEmailAddressResultRecord_1>();
    }

    public class GetEBillEmailAddressResultRecord_1
    {
        [JsonProperty ("EmailAddress")]
        public string EmailAddress { get; set; } = "";
    }

    /// <summary>
    /// BillHandling "E" is paperless, "1" paper.
    /// </summary>
    public class SetEBillRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("BillHandling")]
        public string BillHandling { get; set; } = "";
    }

    /// <summary>
    /// Function "DELETE" removes EmailAddress.
    /// </summary>
    public class SetEBill_EmailAddressRequest_1 : BaseRequestViewModel
    {
        [JsonProperty ("Function")]
        public string Function { get; set; } = "";

        [JsonProperty ("EmailAddress")]
        public string EmailAddress { get; set; } = "";
    }
}
