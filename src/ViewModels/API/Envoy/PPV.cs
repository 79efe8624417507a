using SolraFen.Models;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Envoy
{
    /// <summary>
    /// The order of one showtime: its Id with its title code and show number.
    /// </summary>
    public class PPV_Order_1
    {
        [JsonProperty ("data")]
        public PPV_Order_Data_1 Data { get; set; } = new PPV_Order_Data_1();
    }

    public class PPV_Order_Data_1
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public PPV_Order_Attributes_1 Attributes { get; set; } = new PPV_Order_Attributes_1();
    }

    public class PPV_Order_Attributes_1
    {
        [JsonProperty ("titleCode")]
        public string TitleCode { get; set; } = "";

        [JsonProperty ("showNumber")]
        public string ShowNumber { get; set; } = "";
    }

    /// <summary>
    /// The same events answer as PPV_By_Account's, for an explicit include.
    /// </summary>
    public class PPV_Account_1 : ApiPPVResponse
    {
    }

    /// <summary>
    /// One showtime looked up by its Id.
    /// </summary>
    public class PPV_Show_1
    {
        [JsonProperty ("data")]
        public PPVIncluded Data { get; set; } = new PPVIncluded();
    }
}
