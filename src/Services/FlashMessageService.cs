/*
 * Wraps one web API call, Account_GetFlashMessage_1, behind the shared cache. It checks the cache
 * first and only falls back to an authenticated POST on a miss. The POST's parsed response is
 * saved for later calls and handed to the callback. Any exception is reduced to a fixed message
 * passed to errors.
 */
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace SolraFen.Services
{
    public static class FlashMessageService
    {
        public static async Task Account_GetFlashMessage_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetFlashMessageResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetFlashMessageResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetFlashMessage_1";

                // The key is the URL alone, so every request to this endpoint is answered by one
                // shared entry until that entry is removed.
                ApiResponse<GetFlashMessageResult_1> account = Cache.Instance.Get<ApiResponse<GetFlashMessageResult_1>>(url);

                string content = JsonConvert.SerializeObject(request);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetFlashMessageResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    respons.SaveCache<GetFlashMessageResult_1>(url, CacheCategoryType.Undefined);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                // The exception detail is dropped; callers only ever see this fixed text.
                errors("Failed to retrieve data.");
            }
        }
    }
}
