/*
 * Billing calls to the web API, each a static async method that posts a JSON-serialized request
 * with the current user's Bearer token and reports through callback or errors. Reads of payment
 * history, payment info and scheduled payments are cache-first: they return an entry stored under
 * the endpoint URL, or fetch one and save it in the Billing category. Writes always post and then
 * call RemoveCache for Billing before the callback. The bill download differs: it uses
 * Config.ServiceAPIURL, bypasses the cache and returns raw bytes.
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
    public static class PaymentService
    {
        #region Account
        /// <summary>
        /// The cache key is the endpoint URL alone, e.g. a base URL B gives key
        /// B/1/Payment_GetPaymentHistory_1, so every request sent here, whatever its body, shares
        /// that one cached reply until it is removed.
        /// </summary>
        public static async Task Payment_GetPaymentHistory_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetPaymentHistoryResult_1>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_GetPaymentHistory_1";
                ApiResponse<GetPaymentHistoryResult_1> response = Cache.Instance.Get<ApiResponse<GetPaymentHistoryResult_1>>(endpoint);
                var requestData = JsonConvert.SerializeObject(request);

                //If the response doesnt exist in cache then request it from the service
                if (response == null)
                {
                    // Runs only on a miss; the POST awaits the raw reply, which
                    // Json.DeserializeObject turns into the typed response.
                    response = Json.DeserializeObject<ApiResponse<GetPaymentHistoryResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Saved before the callback runs, so a call to this method started from the
                    // callback can be served from cache.
                    response.SaveCache<GetPaymentHistoryResult_1>(endpoint, CacheCategoryType.Billing);

                    callback(response);
                }
                else
                {
                    callback(response);
                }
            }
            catch (Exception ex)
            {
                // The exception is not passed on; callers only ever see this fixed message,
                // whether the failure came from network, parsing, caching or the callback itself.
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Same cache-first flow as the history read, with key B/1/Payment_GetPaymentInfo_2 for a
        /// base URL B.
        /// </summary>
        public static async Task Payment_GetPaymentInfo_2(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetPaymentInfoResult_2>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_GetPaymentInfo_2";
                ApiResponse<GetPaymentInfoResult_2> response = Cache.Instance.Get<ApiResponse<GetPaymentInfoResult_2>>(endpoint);
                var requestData = JsonConvert.SerializeObject(request);

                //If the response doesnt exist in cache then request it from the service
                if (response == null)
                {
                    // Bearer auth reads Config.CurrentUser.AccessToken at call time; a null
                    // CurrentUser throws and ends in errors.
                    response = Json.DeserializeObject<ApiResponse<GetPaymentInfoResult_2>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    response.SaveCache<GetPaymentInfoResult_2>(endpoint, CacheCategoryType.Billing);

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
        /// Never reads the cache: each call reaches the server, even if an identical request was
        /// just sent.
        /// </summary>
        public static async Task Payment_MakePayment_4(ApiRequest<MakePaymentRequest_4> request, Action<ApiResponse<MakePaymentResult_4>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_MakePayment_4";
                ApiResponse<MakePaymentResult_4> response = null;
                var requestData = JsonConvert.SerializeObject(request);

                response = Json.DeserializeObject<ApiResponse<MakePaymentResult_4>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // RemoveCache is given the Billing category and no endpoint, and runs before the
                // callback, so any cache read the callback triggers happens after it.
                response.RemoveCache<MakePaymentResult_4>(CacheCategoryType.Billing);

                callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Same flow as Payment_MakePayment_4 but with the _5 request and result types and
        /// endpoint; the two are independent and neither calls the other.
        /// </summary>
        public static async Task Payment_MakePayment_5(ApiRequest<MakePaymentRequest_5> request, Action<ApiResponse<MakePaymentResult_5>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_MakePayment_5";
                ApiResponse<MakePaymentResult_5> response = null;
                var requestData = JsonConvert.SerializeObject(request);

                response = Json.DeserializeObject<ApiResponse<MakePaymentResult_5>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                response.RemoveCache<MakePaymentResult_5>(CacheCategoryType.Billing);

                callback(response);
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Result is only BaseResultViewModel, and Billing is passed to RemoveCache as for
        /// payments.
        /// </summary>
        public static async Task Payment_ChangeCC_1(ApiRequest<ChangeCCRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_ChangeCC_1";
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

        /// <summary>
        /// Differs from Payment_ChangeCC_1 only in request type ChangeCCRequest_2 and the _2
        /// endpoint.
        /// </summary>
        public static async Task Payment_ChangeCC_2(ApiRequest<ChangeCCRequest_2> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_ChangeCC_2";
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

        /// <summary>
        /// Posts CreateRecurRequest_1 to Payment_CreateRecur_1 unconditionally, then calls
        /// RemoveCache for Billing before the callback, like the other writes.
        /// </summary>
        public static async Task Payment_CreateRecur_1(ApiRequest<CreateRecurRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_CreateRecur_1";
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

        /// <summary>
        /// Posts CancelRecurRequest_1 to Payment_CancelRecur_1 with the same
        /// RemoveCache-then-callback order.
        /// </summary>
        public static async Task Payment_CancelRecur_1(ApiRequest<CancelRecurRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_CancelRecur_1";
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

        /// <summary>
        /// Cache-first like the other reads; a reply stored here sits in the Billing category, the
        /// one the cancel call below passes to RemoveCache.
        /// </summary>
        public static async Task Payment_GetScheduledPayment_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetScheduledPaymentResult_1>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_GetScheduledPayment_1";
                ApiResponse<GetScheduledPaymentResult_1> response = Cache.Instance.Get<ApiResponse<GetScheduledPaymentResult_1>>(endpoint);
                var requestData = JsonConvert.SerializeObject(request);

                //If the response doesnt exist in cache then request it from the service
                if (response == null)
                {
                    response = Json.DeserializeObject<ApiResponse<GetScheduledPaymentResult_1>>(await Http.SendRequest(HttpMethod.POST, endpoint, requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    response.SaveCache<GetScheduledPaymentResult_1>(endpoint, CacheCategoryType.Billing);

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
        /// Posts CancelScheduledPaymentRequest_1 and then calls RemoveCache for Billing, the
        /// category Payment_GetScheduledPayment_1 saved its reply under.
        /// </summary>
        public static async Task Payment_CancelScheduledPayment_1(ApiRequest<CancelScheduledPaymentRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = Config.WebAPIURL + "/1/Payment_CancelScheduledPayment_1";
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

        /// <summary>
        /// Returns the bill as raw bytes through callback instead of an ApiResponse, so the caller
        /// handles the content itself.
        /// </summary>
        public static async Task Payment_DownloadBillAsPDF(ApiRequest<DownloadBillAsPDFRequest> request, Action<byte[]> callback, Action<string> errors)
        {
            try
            {
                byte[] response;
                var requestData = JsonConvert.SerializeObject(request);

                // Uses Config.ServiceAPIURL plus a fixed path rather than a WebAPIURL endpoint,
                // and nothing is read from or saved to the cache.
                response = await Http.GetBytes(HttpMethod.POST, Config.ServiceAPIURL + "/onlyonesource/v1", requestData, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // An empty array, such as when zero bytes come back, goes to errors instead of
                // callback; a null return would throw at Length and land in the catch with the
                // same message.
                if (response.Length > 0)
                    callback(response);
                else
                    errors("Failed to retrieve data.");
            }
            catch (Exception ex)
            {
                errors("Failed to retrieve data.");
            }
        }
        #endregion
    }
}
