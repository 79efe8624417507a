/*
 * Wraps the paperless billing endpoints under /envoy/v1 with the same callback pattern as the
 * identity calls. Each method sends a bearer-token request through Http.SendRequest, reports its
 * result to callback, and turns any exception into an ApiError for errors. Nothing here reads from
 * the cache. The enroll, unenroll and pending-email update calls clear both the Billing and
 * Account cache categories after a successful request, so later cached reads in those categories
 * refetch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolraFen.Shared;
using SolraFen.Models;
using SolraFen.Utilities;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.Services
{
    public static class PaperlessService
    {
        /// <summary>
        /// Fetches the pending paperless email for accountNumber directly from the network. Unlike
        /// the other calls, it treats an empty or whitespace body as a failure.
        /// </summary>
        public static async Task Paperless_GetPendingPaperlessEmail_1(string accountNumber, Action<Paperless_GetPendingPaperlessEmail_1> callback, Action<ApiError> errors)
        {
            Paperless_GetPendingPaperlessEmail_1 response = null;
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var json = await Http.SendRequest(HttpMethod.GET, Config.ServiceAPIURL + $"/envoy/v1/pendingPaperlessEmail/{accountNumber}", "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // A blank body skips deserialization and sends the general error, so callback is
                // reached only with a non-blank body.
                if (!string.IsNullOrWhiteSpace(json))
                {
                    response = Json.DeserializeObject<Paperless_GetPendingPaperlessEmail_1>(json);

                    callback(response);
                }
                else
                {
                    errors(error);
                }
            }
            catch (Exception ex)
            {
                ApiError err = null;
                try 
                {
                    // Same fallback as elsewhere: a message that does not parse as an ApiError is
                    // replaced by the general error.
                    err = Json.DeserializeObject<ApiError>(ex.Message);
                }
                catch 
                { 
                    err = error;
                }

                errors(err);
            }
        }
        /// <summary>
        /// POSTs the new pending email. The URL has no account segment, so the account is
        /// identified only by what request carries.
        /// </summary>
        public static async Task Paperless_UpdatePendingPaperlessEmail_1(Paperless_UpdatePendingPaperlessEmail_1 request,
                                                                                    Action<Paperless_GetPendingPaperlessEmail_1> callback,
                                                                                    Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/pendingPaperlessEmail";

                Paperless_GetPendingPaperlessEmail_1 response = null;

                response = Json.DeserializeObject<Paperless_GetPendingPaperlessEmail_1>(await Http.SendRequest(HttpMethod.POST, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // Both removals happen before callback, so a callback that reads billing or
                // account data sees no stale entries in either category.
                Cache.Instance.Remove(CacheCategoryType.Billing); 
                Cache.Instance.Remove(CacheCategoryType.Account);

                callback(response);
            }
            catch (Exception ex)
            {
                ApiError err = null;
                try
                {
                    err = Json.DeserializeObject<ApiError>(ex.Message);
                }
                catch
                {
                    err = error;
                }

                errors(err);
            }
        }
        /// <summary>
        /// Enrolls via POST and passes the server's message, parsed as ApiResponseMessage, to
        /// callback.
        /// </summary>
        public static async Task Paperless_Enroll_1(Paperless_Enroll_1 request, Action<ApiResponseMessage> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/paperless/enroll";

                ApiResponseMessage response = null;

                response = Json.DeserializeObject<ApiResponseMessage>(await Http.SendRequest(HttpMethod.POST, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // Runs only if the POST and parse succeed; a failure leaves both categories
                // cached.
                Cache.Instance.Remove(CacheCategoryType.Billing); 
                Cache.Instance.Remove(CacheCategoryType.Account);

                callback(response);
            }
            catch (Exception ex)
            {
                ApiError err = null;
                try
                {
                    err = Json.DeserializeObject<ApiError>(ex.Message);
                }
                catch
                {
                    err = error;
                }

                errors(err);
            }
        }
        /// <summary>
        /// Sends a DELETE to the enroll path with the account number appended, which undoes
        /// enrollment. The raw response string is passed on unparsed.
        /// </summary>
        public static async Task Paperless_Unenroll_1(string accountNumber, Action<string> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                string endpoint = Config.ServiceAPIURL + $"/envoy/v1/paperless/enroll/{accountNumber}";

                var response = await Http.SendRequest(HttpMethod.DELETE, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                Cache.Instance.Remove(CacheCategoryType.Billing); 
                Cache.Instance.Remove(CacheCategoryType.Account);

                callback(response);
            }
            catch (Exception ex)
            {
                ApiError err = null;
                try
                {
                    err = Json.DeserializeObject<ApiError>(ex.Message);
                }
                catch
                {
                    err = error;
                }

                errors(err);
            }
        }
    }
}
