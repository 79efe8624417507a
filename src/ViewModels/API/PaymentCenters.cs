using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Engage
{
    /// <summary>
    /// Payment centers (service locations) in JSON:API form.
    /// </summary>
    public class PaymentCenters_1
    {
        [JsonProperty ("data")]
        public List<PaymentCenters_1_Data_1> Data { get; set; } = new List<PaymentCenters_1_Data_1>();
    }

    public class PaymentCenters_1_Data_1
    {
        [JsonProperty ("attributes")]
        public PaymentCenters_1_Attributes_1 Attributes { get; set; } = new PaymentCenters_1_Attributes_1();
    }

    public class PaymentCenters_1_Attributes_1
    {
        [JsonProperty ("title")]
        public string Title { get; set; } = "";

        /// <summary>
        /// Address lines, shown one per line.
        /// </summary>
        [JsonProperty ("address")]
        public List<string> Address { get; set; } = new List<string>();
    }
}
