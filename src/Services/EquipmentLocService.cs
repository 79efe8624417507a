/*
 * One cached read. It looks the answer up by endpoint URL, POSTs the serialized request with the
 * current bearer token only on a miss, saves the new answer under Equipment, and hands the answer
 * to callback.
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
    /// <summary>
    /// The account's devices with where they stand, cached under Equipment by URL.
    /// </summary>
    public static class EquipmentLocService
    {
        public static async Task Account_GetEquipmentLoc_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetEquipmentLocationResult_1>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Account_GetEquipmentLoc_1";

                ApiResponse<GetEquipmentLocationResult_1> response = Cache.Instance.Get<ApiResponse<GetEquipmentLocationResult_1>>(endpoint);
                var requestData = JsonConvert.SerializeObject(request);

                //If the response doesnt exist in cache then request it from the service
                if (response == null)
                {
                    response = Json.DeserializeObject<ApiResponse<GetEquipmentLocationResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Stored under Equipment, so clearing that category makes the next call go to
                    // the server.
                    response.SaveCache<GetEquipmentLocationResult_1>(endpoint, CacheCategoryType.Equipment);
                }

                callback(response);
            }
            catch (Exception ex)
            {
                // Any failure in the request, the parsing or the callback becomes this fixed text.
                errors("Failed to retrieve data.");
            }
        }
    }
}
