/*
 * Both grants build a dictionary of fields and share RequestToken. RequestToken POSTs the
 * dictionary as JSON to the token endpoint without an authorization header and hands the parsed
 * AuthenticationPayload to callback. GetUserInfo instead sends a GET to the userinfo endpoint with
 * the stored access token. Failures in all three go through ParseError into one ApiError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;

namespace SolraFen.Services
{
    /// <summary>
    /// Sign-in against the OAuth server: the password and refresh-token grants, and the signed-in
    /// user's info.
    /// </summary>
    public static class LoginService
    {
        public static async Task Authenticate(string username, string password, Action<AuthenticationPayload> callback, Action<ApiError> errors)
        {
            var request = new Dictionary<string, string> { { "grant_type", "password" }, { "username", username }, { "password", password } };

            await RequestToken(request, callback, errors);
        }

        public static async Task RefreshAccess(string refreshToken, Action<AuthenticationPayload> callback, Action<ApiError> errors)
        {
            var request = new Dictionary<string, string> { { "grant_type", "refresh_token" }, { "refresh_token", refreshToken } };

            await RequestToken(request, callback, errors);
        }

        public static async Task GetUserInfo(Action<OAuthUserInfo> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.OAuthURL}/userinfo";
                // Needs Config.CurrentUser to hold an access token already; the body is empty for
                // this GET.
                var response = Json.DeserializeObject<OAuthUserInfo>(await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                callback(response);
            }
            catch (Exception ex)
            {
                errors(ParseError(ex, error));
            }
        }

        static async Task RequestToken(Dictionary<string, string> request, Action<AuthenticationPayload> callback, Action<ApiError> errors)
        {
            // A new fallback is built on each call, so changing a received error does not affect
            // later calls.
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.OAuthURL}/token";
                // No auth header is sent, because the grant fields themselves carry the
                // credentials.
                var response = Json.DeserializeObject<AuthenticationPayload>(await Http.SendRequest(HttpMethod.POST, endpoint, Json.SerializeObject(request), HttpHeaderAuthType.None, ""));

                callback(response);
            }
            catch (Exception ex)
            {
                errors(ParseError(ex, error));
            }
        }

        /// <summary>
        /// Reads the exception message as an ApiError JSON body. A null result and a parse failure
        /// both return the fallback.
        /// </summary>
        static ApiError ParseError(Exception ex, ApiError fallback)
        {
            try
            {
                return Json.DeserializeObject<ApiError>(ex.Message) ?? fallback;
            }
            catch
            {
                return fallback;
            }
        }
    }
}
