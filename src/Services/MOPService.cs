/*
 * Wraps the method-of-payment web API calls as static async methods that report through callbacks
 * instead of return values. The one read, Payment_GetMOP_1, looks in Cache.Instance under its
 * endpoint URL and posts to the server only on a miss, then stores the reply under the Billing
 * category. The three writes always post, then call RemoveCache for Billing before handing the
 * reply to the callback. Every method catches any exception, including one thrown by the callback,
 * and reports only the fixed text to errors.
 */
using System;
using System.Threading.Tasks;
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Newtonsoft.Json;

namespace SolraFen.Services
{
    public static class MOPService
    {
        #region Account
        /// <summary>
        /// Cached read: the cache key is the full endpoint URL alone, so the request body plays no
        /// part in whether a cached reply is reused.
        /// </summary>
        public static async Task Payment_GetMOP_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetMOPResult_1>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_GetMOP_1";
                ApiResponse<GetMOPResult_1> response = Cache.Instance.Get<ApiResponse<GetMOPResult_1>>(endpoint);
                var requestData = JsonConvert.SerializeObject(request);

                //If the response doesnt exist in cache then request it from the service
                if (response == null)
                {
                    // On a miss the serialized request goes out as a POST with the current user's
                    // access token as a Bearer header; if Config.CurrentUser is null the access
                    // throws and the catch reports the failure.
                    response = Json.DeserializeObject<ApiResponse<GetMOPResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Stored under the endpoint key in the Billing category before the callback
                    // runs, so a later call here can take the cached branch.
                    response.SaveCache<GetMOPResult_1>(endpoint, CacheCategoryType.Billing);

                    callback(response);
                }
                else
                {
                    callback(response);
                }
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// The method name lacks the Payment_ prefix, but the URL below uses Payment_CreateCCMop_2.
        /// </summary>
        public static async Task CreateCCMop_2(ApiRequest<CreateCCMopRequest_2> request, Action<ApiResponse<CreateCCMopResult_2>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_CreateCCMop_2";
                ApiResponse<CreateCCMopResult_2> response = null;
                var requestData = JsonConvert.SerializeObject(request);

                response = Json.DeserializeObject<ApiResponse<CreateCCMopResult_2>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // RemoveCache gets only the Billing category, not this endpoint, and runs before
                // the callback, so any cache read started from the callback happens after it.
                response.RemoveCache<CreateCCMopResult_2>(CacheCategoryType.Billing);

                callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        public static async Task CreateDDMop_2(ApiRequest<CreateDDMopRequest_2> request, Action<ApiResponse<CreateDDMopResult_2>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_CreateDDMop_2";
                ApiResponse<CreateDDMopResult_2> response = null;
                var requestData = JsonConvert.SerializeObject(request);

                response = Json.DeserializeObject<ApiResponse<CreateDDMopResult_2>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                response.RemoveCache<CreateDDMopResult_2>(CacheCategoryType.Billing);

                callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        public static async Task Payment_SetMOPStatus_1(ApiRequest<SetMOPStatusRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_SetMOPStatus_1";
                ApiResponse<BaseResultViewModel> response = null;
                var requestData = JsonConvert.SerializeObject(request);

                response = Json.DeserializeObject<ApiResponse<BaseResultViewModel>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                response.RemoveCache<BaseResultViewModel>(CacheCategoryType.Billing);

                callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }
        #endregion
    }
}
