using Newtonsoft.Json;

namespace SolraFen.Models
{
    /// <summary>
    /// The OAuth token answer of a sign-in or refresh.
    /// </summary>
    public class AuthenticationPayload
    {
        [JsonProperty ("access_token")]
        public string AccessToken { get; set; } = "";

        [JsonProperty ("refresh_token")]
        public string RefreshToken { get; set; } = "";

        [JsonProperty ("token_type")]
        public string TokenType { get; set; } = "";

        /// <summary>
        /// Seconds until the access token expires.
        /// </summary>
        [JsonProperty ("expires_in")]
        public long ExpiresIn { get; set; }
    }

    /// <summary>
    /// The signed-in user as the OAuth user-info call describes it.
    /// </summary>
    public class OAuthUserInfo
    {
        [JsonProperty ("username")]
        public string Username { get; set; } = "";

        [JsonProperty ("accountNumber")]
        public string AccountNumber { get; set; } = "";

        [JsonProperty ("email")]
        public string Email { get; set; } = "";
    }
}
