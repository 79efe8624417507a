using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    /// <summary>
    /// Parameters that every webapi call carries: the account it is about.
    /// </summary>
    public class BaseRequestViewModel
    {
        [JsonProperty ("AccountNumber")]
        public string AccountNumber { get; set; } = "";
    }

    /// <summary>
    /// A call that takes no parameters.
    /// </summary>
    public class EmptyRequestViewModel
    {
    }

    /// <summary>
    /// Every webapi result says whether it worked ("true"/"false") and why.
    /// </summary>
    public class BaseResultViewModel
    {
        [JsonProperty ("ReturnStatus")]
        public string ReturnStatus { get; set; } = "";

        [JsonProperty ("ReturnMessage")]
        public string ReturnMessage { get; set; } = "";
    }
}
