/*
 * Fetches the latest version of an e-sign document for a document key in one callback-style call,
 * sending the current user's bearer token and reporting failures as an ApiError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using API = SolraFen.ViewModels.API;

namespace SolraFen.Services
{
    public static class EsignService
    {
        public static async Task Esign_GetLatest_1(string documentKey, Action<API.Esign_LatestDocument_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/esign/v1/documents/{documentKey}/versions/latest";

                var outCached = Cache.Instance.Get<API.Esign_LatestDocument_1>(endpoint, null);

                // The request is sent on every call and the result is not saved, so each call
                // reflects the server's current latest version.
                var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                var result = Json.DeserializeObject<API.Esign_LatestDocument_1>(resultString);

                callback(result);
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    // A JSON message becomes the ApiError; any other message falls back to the
                    // generic error built above.
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }
    }
}
