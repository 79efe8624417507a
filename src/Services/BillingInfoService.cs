/*
 * Fetches the account's billing info from the web API, first checking the shared cache by endpoint
 * URL and, on a miss, posting the serialized request with the current user's bearer token, then
 * caching the reply under the Billing category.
 */
using System;
using System.Threading.Tasks;
using SolraFen.Models;
using SolraFen.Utilities;
using SolraFen.Shared;
using Newtonsoft.Json;
using SolraFen.ViewModels.API;

namespace SolraFen.Services
{
    public static class BillingInfoService
    {
		#region Methods: POST

		/// <summary>
        /// Method to retrieve the billing info of the account
        /// </summary>
        /// <param name="request">Object request that contains the web API parameters</param>
        /// <param name="callback">Data callback</param>
        /// <param name="errors">Errors Callback</param>
        public static async Task Payment_GetBillingInfo_1(ApiRequest<BaseRequestViewModel> request,
        	Action<ApiResponse<GetBillingInfoResult_1>> callback,
            Action<string> errors)
        {
            try
            {
            	string endpoint = Config.WebAPIURL + "/1/Payment_GetBillingInfo_1";
            	// A non-null cached entry short-circuits the HTTP call, so the request is not sent
            	// when an entry already exists for this URL.
            	ApiResponse<GetBillingInfoResult_1> response = Cache.Instance.Get<ApiResponse<GetBillingInfoResult_1>>(endpoint);
            	string json = JsonConvert.SerializeObject(request);
            	if (response == null) {
                    response = Json.DeserializeObject<ApiResponse<GetBillingInfoResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
					// Saved before the callback runs, so the entry stays even if the callback
					// throws.
					response.SaveCache(endpoint, CacheCategoryType.Billing, null);
					callback(response);
					return;
            	}
            	callback(response);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the callback, becomes this fixed message.
                errors("Failed to retrieve data.");
            }
        }
        #endregion
    }
}
