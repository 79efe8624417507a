/*
 * Reads and updates the account's security questions through the web API with the current user's
 * bearer token. The read checks Cache.Instance by URL and, on a miss, POSTs and stores the reply
 * in the Account category. The update always POSTs and then clears the Account category, so the
 * next read goes back to the server. Failures become a fixed message.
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
    public static class SecurityQuestionService
    {
        public static async Task Account_GetSecurityQuestions_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetSecurityQuestionResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetSecurityQuestionResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetSecurityQuestions_1";

                // The key is the URL alone, shared by every request to this endpoint.
                ApiResponse<GetSecurityQuestionResult_1> account = Cache.Instance.Get<ApiResponse<GetSecurityQuestionResult_1>>(url);

                string content = JsonConvert.SerializeObject(request);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetSecurityQuestionResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // The reply is stored in the Account category, which the setter below clears.
                    respons.SaveCache<GetSecurityQuestionResult_1>(url, CacheCategoryType.Account);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }

        public static async Task Account_SetSecurityQuestions_1(ApiRequest<SetSecurityQuestionRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_SetSecurityQuestions_1";

                ApiResponse<BaseResultViewModel> respons = null;

                string content = JsonConvert.SerializeObject(request);

                respons = Json.DeserializeObject<ApiResponse<BaseResultViewModel>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // RemoveCache is called on the parsed response, so a null result throws here and
                // is reported through errors instead of callback. The removal also clears the
                // text-settings entries kept in the Account category.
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
