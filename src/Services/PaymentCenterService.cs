/*
 * Loads the list of payment centers and hands it back wrapped in an ApiResponse. It serves the
 * list from the cache entry keyed by the endpoint URL when one exists, and otherwise fetches it
 * with the current user's bearer token. Failures reach errors as an ApiError parsed from the
 * exception message, or as the generic error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using API = SolraFen.ViewModels.API.Engage;

namespace SolraFen.Services
{
    public static class PaymentCenterService
    {
        public static async Task PaymentCenters_List_1(Action<ApiResponse<API.PaymentCenters_1>> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/engage/v1/paymentCenters";

                var outCached = Cache.Instance.Get<ApiResponse<API.PaymentCenters_1>>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var result = Json.DeserializeObject<API.PaymentCenters_1>(resultString);

                    // The wrapper is built even when deserialization yields null, so callback then
                    // receives a response whose Output.Result is null rather than a null response.
                    outCached = new ApiResponse<API.PaymentCenters_1>
                    {
                        Output = new ResultOutput<API.PaymentCenters_1>
                        {
                            Result = null
                        }
                    };

                    if (result != null)
                    {
                        outCached.Output.Result = result;
                        // Only a non-null result is cached, so an empty fetch is tried again on
                        // the next call; it is saved under Undefined, not under the categories the
                        // delete and update calls clear.
                        outCached.SaveCache(endpoint, CacheCategoryType.Undefined);
                    }
                }

                callback(outCached);
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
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
