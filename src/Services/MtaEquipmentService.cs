/*
 * Fetches the account's equipment data with a cache-first pattern: look up Cache.Instance by
 * endpoint URL, post to the web API only on a miss, save the reply under the Equipment category,
 * then pass it to the callback. Any exception, whether from the cache, the HTTP call,
 * deserializing or the callback, ends in the errors callback with a fixed message.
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
    public static class MtaEquipmentService
    {
        #region Account
        public static async Task Account_GetMtaEquipment_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetMtaEquipmentResult_1>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Account_GetMtaEquipment_1";
                // Keyed by URL only; the request body is not part of the key.
                ApiResponse<GetMtaEquipmentResult_1> response = Cache.Instance.Get<ApiResponse<GetMtaEquipmentResult_1>>(endpoint);
                var requestData = JsonConvert.SerializeObject(request);

                //If the response doesnt exist in cache then request it from the service
                if (response == null)
                {
                    response = Json.DeserializeObject<ApiResponse<GetMtaEquipmentResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    response.SaveCache<GetMtaEquipmentResult_1>(endpoint, CacheCategoryType.Equipment);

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
        #endregion
    }
}
