/*
 * Reads and updates text-message settings through the web API, authenticated with the current
 * user's bearer token. Reads are served from Cache.Instance by URL when present. Otherwise they
 * POST and store the reply in the Account category. A setting change always POSTs and then clears
 * that category, so a later read refetches. Errors reach callers as a fixed message.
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
    public static class TextSettingsService
    {
        public static async Task Account_GetTextSettings_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetTextSettingsResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetTextSettingsResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetTextSettings_1";

                // The request body is not part of the key, so all callers share this entry.
                ApiResponse<GetTextSettingsResult_1> account = Cache.Instance.Get<ApiResponse<GetTextSettingsResult_1>>(url);

                string content = JsonConvert.SerializeObject(request);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetTextSettingsResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // The reply is stored in the Account category, which the setter below clears.
                    respons.SaveCache<GetTextSettingsResult_1>(url, CacheCategoryType.Account);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }

        public static async Task Account_SetTextSetting_1(ApiRequest<SetTextSettingRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_SetTextSetting_1";

                ApiResponse<BaseResultViewModel> respons = null;

                string content = JsonConvert.SerializeObject(request);

                respons = Json.DeserializeObject<ApiResponse<BaseResultViewModel>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // This runs only after a parsed reply, so a failed send leaves the cache alone.
                // Clearing the whole Account category also drops cached security questions.
                respons.RemoveCache<BaseResultViewModel>(CacheCategoryType.Account);
                callback(respons);
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }
    }
}
