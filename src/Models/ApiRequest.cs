using Newtonsoft.Json;

namespace SolraFen.Models
{
    /// <summary>
    /// Body of a webapi call: the parameters travel under "input".
    /// </summary>
    public class ApiRequest<T> where T : new()
    {
        [JsonProperty ("input")]
        public T input { get; set; } = new T();
    }

    /// <summary>
    /// Body of a JSON:API style call: the parameters travel under "data".
    /// </summary>
    public class ApiDataRequest<T> where T : new()
    {
        [JsonProperty ("data")]
        public T data { get; set; } = new T();
    }
}
