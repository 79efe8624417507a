using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.Models
{
    /// <summary>
    /// Answer of a webapi call: the result travels under "Output.Result". Output starts set, so
    /// services can fill Result on a new response.
    /// </summary>
    public class ApiResponse<T>
    {
        [JsonProperty ("Output")]
        public ResultOutput<T> Output { get; set; } = new ResultOutput<T>();
    }

    public class ResultOutput<T>
    {
        [JsonProperty ("Result")]
        public T Result { get; set; }
    }

    /// <summary>
    /// A plain message answer, such as the paperless enrollment's.
    /// </summary>
    public class ApiResponseMessage
    {
        [JsonProperty ("message")]
        public string Message { get; set; } = "";
    }

    /// <summary>
    /// The error body the services parse from a failed call's message.
    /// </summary>
    public class ApiError
    {
        [JsonProperty ("errors")]
        public List<ApiErrorDetails> Errors { get; set; } = new List<ApiErrorDetails>();

        /// <summary>The details, as the screens show an error.</summary>
        public override string ToString() => string.Join(" ", Errors.ConvertAll(e => e.Detail));
    }

    public class ApiErrorDetails
    {
        [JsonProperty ("status")]
        public string Status { get; set; } = "";

        [JsonProperty ("title")]
        public string Title { get; set; } = "";

        [JsonProperty ("detail")]
        public string Detail { get; set; } = "";
    }
}
