/*
 * Wraps the order endpoints (create an order, read an occurrence, add a product, pre-commit,
 * commit) as static async methods that report results through callbacks rather than return values.
 * Each method builds a URL under Config.ServiceAPIURL and looks up an ApiResponse cached under a
 * key taken from that URL. Only on a miss does it send a bearer request with the current user's
 * access token, wrap the deserialized body in a new ApiResponse and cache it for five hours.
 * Adding a product clears that order's cached pre-commit, and a commit clears Account-category
 * cache entries. Exceptions raised inside each try, including ones thrown by the callback, go to
 * the errors callback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Newtonsoft.Json;
using HttpMethod = SolraFen.Utilities.HttpMethod;

namespace SolraFen.Services
{
    public static class OrderService
    {

        #region Order_CreateOrder

        /// <summary>
        /// Sends the serialized create request and passes the wrapped result to callback. Any
        /// failure is reported only as the fixed message string, so the service's own error detail
        /// is not passed on.
        /// </summary>
        public static async Task Order_CreateOrder_1(ApiDataRequest<CreateOrderRequest> request, Action<ApiResponse<CreateOrderResult>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/order/v1/order";

                // The cache key is the endpoint URL with the request body, so only the same create
                // within five hours returns the cached response.
                var json = JsonConvert.SerializeObject(request);
                var apiResponse = Cache.Instance.Get<ApiResponse<CreateOrderResult>>(endpoint + json);

                if (apiResponse == null)
                {
                    var response = await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    apiResponse = new ApiResponse<CreateOrderResult>();
                    apiResponse.Output.Result = Json.DeserializeObject<CreateOrderResult>(response);
                    // The result is cached only after deserialization succeeds, so a body that
                    // fails to parse is never cached and the next call tries the service again.
                    apiResponse.SaveCache(endpoint + json, CacheCategoryType.Order, hours: 5);
                    callback(apiResponse);
                }
                else
                {
                    callback(apiResponse);
                }
            }
            catch (Exception)
            {
                errors($"Could not create an order.");
               
            }
        }
        #endregion

        #region Order Builder Services

        /// <summary>
        /// The request has no body, so the URL alone is the cache key. The same orderId and
        /// dataType within five hours reuse the earlier result, even after products are added.
        /// </summary>
        public static async Task Order_GetOccurances_1(string orderId, string dataType, Action<ApiResponse<Order_OccuranceResult>> callback, Action<string> errors)
        {
            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/order/v1/order/{orderId}/service/{dataType}/occurrence/default";

                var apiResponse = Cache.Instance.Get<ApiResponse<Order_OccuranceResult>>(endpoint);

                if (apiResponse == null)
                {
                    var result = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    apiResponse = new ApiResponse<Order_OccuranceResult>();
                    apiResponse.Output.Result = Json.DeserializeObject<Order_OccuranceResult>(result);
                    apiResponse.SaveCache(endpoint, CacheCategoryType.Order, hours: 5);
                    callback(apiResponse);
                }
                else
                {
                    callback(apiResponse);
                }
            }
            catch (Exception)
            {
                errors($"Could not retrieve occurances.");
            }
        }

        /// <summary>
        /// Unlike the create and occurrence calls, failures here reach the caller as an ApiError,
        /// which can carry the service's error details.
        /// </summary>
        public static async Task Order_AddProduct_1(string orderId, string dataType, string occurenceId, AddProductRequest request, Action<ApiResponse<AddProductResults>> callback, Action<ApiError> errors)
        {
            // This fallback holds the general API message and is built before the request. It is
            // used when the exception text cannot be read as an ApiError.
            ApiError error = new ApiError() { Errors = new List<ApiErrorDetails> { new ApiErrorDetails() { Detail = Config.GeneralAPIError } } };
            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/order/v1/order/{orderId}/service/{dataType}/occurrence/{occurenceId}/relationships/onOrder";

                // Keyed by URL and request body: only the same product added to the same
                // occurrence within five hours returns the earlier cached result.
                var json = JsonConvert.SerializeObject(request);
                var apiResponse = Cache.Instance.Get<ApiResponse<AddProductResults>>(endpoint + json);

                if (apiResponse == null)
                {
                    var response = await Http.SendRequest(HttpMethod.POST, endpoint, json, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    apiResponse = new ApiResponse<AddProductResults>();
                    apiResponse.Output.Result = Json.DeserializeObject<AddProductResults>(response);
                    apiResponse.SaveCache(endpoint + json, CacheCategoryType.Order, hours: 5);
                    // The order has changed, so its cached pre-commit result no longer holds.
                    Cache.Instance.Remove($"{Config.ServiceAPIURL}/order/v1/order/{orderId}/pre-commit");
                    callback(apiResponse);
                }
                else
                {
                    callback(apiResponse);
                }
            }
            catch (Exception e)
            {
                ApiError apiError = null;
                try
                {
                    // The exception message is tried as ApiError JSON. A plain-text message, for
                    // example a timeout description, fails to parse, and the general fallback
                    // error is reported instead.
                    apiError = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    apiError = error;
                }

                errors(apiError);
            }
        }

        /// <summary>
        /// The pre-commit is sent as a POST with an empty body. Its result is cached under the same
        /// URL that Order_AddProduct_1 removes, which keeps it in step with product changes.
        /// </summary>
        public static async Task Order_PreCommit_1(string orderId, Action<ApiResponse<Order_PreCommitResults>> callback, Action<ApiError> errors)
        {
            ApiError error = new ApiError() { Errors = new List<ApiErrorDetails> { new ApiErrorDetails() { Detail = Config.GeneralAPIError } } };
            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/order/v1/order/{orderId}/pre-commit";

                // Because of this cache lookup, repeating the pre-commit for the same, unchanged order
                // within five hours never reaches the service again.
                var apiResponse = Cache.Instance.Get<ApiResponse<Order_PreCommitResults>>(endpoint);

                if (apiResponse == null)
                {
                    var response = await Http.SendRequest(HttpMethod.POST, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    apiResponse = new ApiResponse<Order_PreCommitResults>();
                    apiResponse.Output.Result = Json.DeserializeObject<Order_PreCommitResults>(response);
                    apiResponse.SaveCache(endpoint, CacheCategoryType.Order, hours: 5);
                    callback(apiResponse);
                }
                else
                {
                    callback(apiResponse);
                }
            }
            catch (Exception e)
            {
                ApiError apiError = null;
                try
                {
                    apiError = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    apiError = error;
                }
               
                errors(apiError);
            }
        }
        
        /// <summary>
        /// A cached commit result for the same orderId is returned without sending anything. A
        /// second commit within five hours therefore gets the first result and skips the Account
        /// cache removal.
        /// </summary>
        public static async Task Order_Commit_1(string orderId, Action<ApiResponse<Order_CommitResults>> callback, Action<ApiError> errors)
        {
            ApiError error = new ApiError() { Errors = new List<ApiErrorDetails> { new ApiErrorDetails() { Detail = Config.GeneralAPIError } } };
            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/order/v1/order/{orderId}/commit";

                var apiResponse = Cache.Instance.Get<ApiResponse<Order_CommitResults>>(endpoint);

                if (apiResponse == null)
                {
                    var response = await Http.SendRequest(HttpMethod.POST, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    apiResponse = new ApiResponse<Order_CommitResults>();
                    apiResponse.Output.Result = Json.DeserializeObject<Order_CommitResults>(response);
                    apiResponse.SaveCache(endpoint, CacheCategoryType.Order, hours: 5);
                    // This runs only after a real commit response, so later account reads are
                    // fetched from the service rather than served from cache.
                    Cache.Instance.Remove(CacheCategoryType.Account);
                    callback(apiResponse);
                }
                else
                {
                    callback(apiResponse);
                }
            }
            catch (Exception e)
            {
                ApiError apiError = null;
                try
                {
                    apiError = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    apiError = error;
                }
              
                errors(apiError);
            }
        }

        #endregion
    }
}
