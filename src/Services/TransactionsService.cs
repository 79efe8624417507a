/*
 * Fetches the account's transactions from the web API with a cache-first lookup. On a miss it
 * POSTs the serialized request with the current user's bearer token. The reply is saved in the
 * Billing category. Any failure, including one thrown by the callback, is reported as a fixed
 * message.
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
    public static class TransactionsService
    {
        public static async Task Account_GetTransactions_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetTransactionsResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetTransactionsResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetTransactions_1";

                // The key is the URL only, so one cached list answers every request.
                ApiResponse<GetTransactionsResult_1> transactions = Cache.Instance.Get<ApiResponse<GetTransactionsResult_1>>(url);

                string content = JsonConvert.SerializeObject(request);

                if (transactions != null)
                {
                    callback(transactions);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetTransactionsResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Stored in the Billing category, so it stays until that category or key is
                    // removed.
                    respons.SaveCache<GetTransactionsResult_1>(url, CacheCategoryType.Billing);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }
    }
}
