/*
 * Retrieves equipment-related data for the account from five web API endpoints, each a static
 * method that reports through a success callback or an error callback rather than a return value.
 * The four read methods share one pattern: look up the response in the shared cache by endpoint
 * URL, and only on a miss POST the serialized request with the current user's bearer token,
 * deserialize the reply and save it under the Equipment category. Account_SendHit_1 skips the
 * cache and posts on every call. Callers await the returned Task to know the callback has run.
 */
using System;
using System.Threading.Tasks;
using SolraFen.Utilities;
using SolraFen.Models;
using SolraFen.Shared;
using Newtonsoft.Json;
using SolraFen.ViewModels.API;
namespace SolraFen.Services
{
    public static class EquipmentService
    {

        #region Methods: POST

        /// <summary>
        /// Method to retrieve the account's equipment
        /// </summary>
        /// <param name="request">Object request that contains the web API parameters</param>
        /// <param name="callback">Data callback</param>
        /// <param name="errors">Errors Callback</param>
        public static async Task Account_GetEquipment_1(ApiRequest<BaseRequestViewModel> request,
        	Action<ApiResponse<GetEquipmentResult_1>> callback,
            Action<string> errors)
        {
            try
            {
            	// The full URL is also the key used for the cache lookup and save below.
            	string endpoint = Config.WebAPIURL + "/1/Account_GetEquipment_1";
            	ApiResponse<GetEquipmentResult_1> response = Cache.Instance.Get<ApiResponse<GetEquipmentResult_1>>(endpoint);
            	string json = JsonConvert.SerializeObject(request);
            	// Null means no cached entry; only then is the server contacted, otherwise the
            	// cached response is handed straight to the callback.
            	if (response == null) {
            		response = Json.DeserializeObject<ApiResponse<GetEquipmentResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
					// Saving before invoking the callback keeps the entry even if the callback
					// throws.
					response.SaveCache(endpoint, CacheCategoryType.Equipment, null);
					callback(response);
					// Returning here skips the callback call below, so each path invokes the
					// success callback only once.
					return;
            	}
            	callback(response);
            }
            catch (Exception ex)
            {
                // Any exception, from the cache, the HTTP call, deserialization or the callback
                // itself, collapses into this fixed message, so callers cannot tell the causes
                // apart.
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Method to retrieve the account's equipment (version 2)
        /// </summary>
        /// <param name="request">Object request that contains the web API parameters</param>
        /// <param name="callback">Data callback</param>
        /// <param name="errors">Errors Callback</param>
        public static async Task Account_GetEquipment_2(ApiRequest<BaseRequestViewModel> request,
        	Action<ApiResponse<GetEquipmentResult_2>> callback,
            Action<string> errors)
        {
            try
            {
            	// Version 2 has its own URL and result type, so its cache entry is separate from
            	// version 1's even though both share the Equipment category.
            	string endpoint = Config.WebAPIURL + "/1/Account_GetEquipment_2";
            	ApiResponse<GetEquipmentResult_2> response = Cache.Instance.Get<ApiResponse<GetEquipmentResult_2>>(endpoint);
            	string json = JsonConvert.SerializeObject(request);
            	if (response == null) {
            		response = Json.DeserializeObject<ApiResponse<GetEquipmentResult_2>>(await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
					response.SaveCache(endpoint, CacheCategoryType.Equipment, null);
					callback(response);
					return;
            	}
            	callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Method to retrieve the account's settop equipment
        /// </summary>
        /// <param name="request">Object request that contains the web API parameters</param>
        /// <param name="callback">Data callback</param>
        /// <param name="errors">Errors Callback</param>
        public static async Task Account_GetSettop_1(ApiRequest<BaseRequestViewModel> request,
        	Action<ApiResponse<GetSettopResult_1>> callback,
            Action<string> errors)
        {
            try
            {
            	string endpoint = Config.WebAPIURL + "/1/Account_GetSettop_1";
            	ApiResponse<GetSettopResult_1> response = Cache.Instance.Get<ApiResponse<GetSettopResult_1>>(endpoint);
            	string json = JsonConvert.SerializeObject(request);
            	if (response == null) {
                    response = Json.DeserializeObject<ApiResponse<GetSettopResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
					// Settop data is cached under the Equipment category too, next to the general
					// equipment results.
					response.SaveCache(endpoint, CacheCategoryType.Equipment, null);
					callback(response);
					return;
            	}
            	callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Method to determine if the equipment has EDTA
        /// </summary>
        /// <param name="request">Object request that contains the web API parameters</param>
        /// <param name="callback">Data callback</param>
        /// <param name="errors">Errors Callback</param>
        public static async Task Account_HasEDTA_1(ApiRequest<BaseRequestViewModel> request,
        	Action<ApiResponse<HasEDTAResult_1>> callback,
            Action<string> errors)
        {
            try
            {
            	// The EDTA answer is cached like the other lookups, so while the entry remains a
            	// change on the server is not seen.
            	string endpoint = Config.WebAPIURL + "/1/Account_HasEDTA_1";
            	ApiResponse<HasEDTAResult_1> response = Cache.Instance.Get<ApiResponse<HasEDTAResult_1>>(endpoint);
            	string json = JsonConvert.SerializeObject(request);
            	if (response == null) {
                    response = Json.DeserializeObject<ApiResponse<HasEDTAResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
					response.SaveCache(endpoint, CacheCategoryType.Equipment, null);
					callback(response);
					return;
            	}
            	callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

		/// <summary>
        /// Method to send a hit for the account
        /// </summary>
        /// <param name="request">Object request that contains the web API parameters</param>
        /// <param name="callback">Data callback</param>
        /// <param name="errors">Errors Callback</param>
        public static async Task Account_SendHit_1(ApiRequest<BaseRequestViewModel> request,
        	Action<ApiResponse<BaseResultViewModel>> callback,
            Action<string> errors)
        {
            try
            {
                string endpoint = Config.WebAPIURL + "/1/Account_SendHit_1";
                // No cache lookup or save here, so each call posts to the server and the response
                // always comes from the HTTP reply.
                ApiResponse<BaseResultViewModel> response = null;
                string json = JsonConvert.SerializeObject(request);
                response = Json.DeserializeObject<ApiResponse<BaseResultViewModel>>(await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
                callback(response);
            }
            catch (Exception ex)
            {
                // Failures, including a throw from the callback, end up here with the same fixed
                // message the read methods use.
                errors("Failed to retrieve data.");
            }
        }
        #endregion
    }
}
