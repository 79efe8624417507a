using Newtonsoft.Json;

namespace SolraFen.Utilities
{
    /// <summary>
    /// The app's one JSON setting: Newtonsoft with its defaults.
    /// </summary>
    public static class Json
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
