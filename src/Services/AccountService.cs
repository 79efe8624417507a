/*
 * Each public method only fixes an endpoint name and its request and result types, then delegates
 * to Read or Write. Both helpers build the URL from Config.WebAPIURL and the name, and both POST
 * the serialized request with the current user's bearer token. Read returns a cached answer when
 * the URL has one, while Write always calls the server and then clears whole cache categories so
 * that later reads refetch. Account_CanOrderSecurePlus_1 builds its own request from an account
 * number, can bypass the cache, and reports structured ApiError values instead of fixed text.
 * Results and failures return through the callbacks, not through the Task.
 */
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolraFen.Services
{
    /// <summary>
    /// Account details, phones, e-bill addresses, the F-Secure key and the Secure Plus check. Reads
    /// are cached under Account by URL; writes clear Account, and the e-bill writes Billing too.
    /// </summary>
    public static class AccountService
    {
        public static Task Account_GetAccountInfo_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetAccountInfoResult_1>> callback, Action<string> errors)
        {
            // The request object is serialized exactly as the caller built it.
            return Read("Account_GetAccountInfo_1", request, callback, errors);
        }

        public static Task Account_GetEBill_EMailAddress_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetEBillEmailAddressResult_1>> callback, Action<string> errors)
        {
            return Read("Account_GetEBill_EMailAddress_1", request, callback, errors);
        }

        public static Task Account_GetFSecureLicense(ApiRequest<GetFSecureLicenseRequest> request, Action<ApiResponse<GetFSecureLicenseResult>> callback, Action<string> errors)
        {
            return Read("Account_GetFSecureLicense", request, callback, errors);
        }

        public static Task Account_SetEBill_1(ApiRequest<SetEBillRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            // The e-bill writes clear Billing as well as Account, so billing reads cached before
            // the change are fetched again.
            return Write("Account_SetEBill_1", request, callback, errors, CacheCategoryType.Account, CacheCategoryType.Billing);
        }

        public static Task Account_SetEBill_EMailAddress_1(ApiRequest<SetEBill_EmailAddressRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            return Write("Account_SetEBill_EMailAddress_1", request, callback, errors, CacheCategoryType.Account, CacheCategoryType.Billing);
        }

        public static Task Account_SetHomePhone_1(ApiRequest<SetHomePhoneRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            return Write("Account_SetHomePhone_1", request, callback, errors, CacheCategoryType.Account);
        }

        public static Task Account_SetTextPhone_1(ApiRequest<SetTextPhoneRequest_1> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors)
        {
            return Write("Account_SetTextPhone_1", request, callback, errors, CacheCategoryType.Account);
        }

        /// <summary>
        /// Calls callback when the account may order Secure Plus. A refusal reaches errors with the
        /// reason as the first error's Title (e.g. "Account already has Secure Plus"), whether the
        /// server answers with an error status or with ReturnStatus "false". Only a yes is cached.
        /// </summary>
        public static async Task Account_CanOrderSecurePlus_1(string accountNumber, bool ignoreCache, Action<ApiResponse<BaseResultViewModel>> callback, Action<ApiError> errors)
        {
            // This general error is reported only when a failure's message does not parse as an
            // ApiError.
            ApiError error = new ApiError() { Errors = new List<ApiErrorDetails> { new ApiErrorDetails() { Detail = Config.GeneralAPIError } } };

            try
            {
                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_CanOrderSecurePlus_1";

                // With ignoreCache true the lookup is skipped, but a yes answer is still saved
                // below, replacing any cached one.
                ApiResponse<BaseResultViewModel> respons = ignoreCache ? null : Cache.Instance.Get<ApiResponse<BaseResultViewModel>>(url);

                if (respons == null)
                {
                    var request = new ApiRequest<BaseRequestViewModel>();
                    // Only AccountNumber is set; every other input field keeps its new-object
                    // default.
                    request.input.AccountNumber = accountNumber;

                    string content = JsonConvert.SerializeObject(request);

                    respons = Json.DeserializeObject<ApiResponse<BaseResultViewModel>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Compared case-insensitively, so "false" and "False" both refuse. Returning
                    // before SaveCache keeps refusals out of the cache, so the next call asks the
                    // server again.
                    if (respons.Output.Result.ReturnStatus.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        // The message goes into both Title and Detail, so a caller reading either
                        // one, or ApiError.ToString, gets the reason.
                        errors(new ApiError() { Errors = new List<ApiErrorDetails> { new ApiErrorDetails() { Title = respons.Output.Result.ReturnMessage, Detail = respons.Output.Result.ReturnMessage } } });
                        return;
                    }

                    respons.SaveCache<BaseResultViewModel>(url, CacheCategoryType.Account);
                }

                callback(respons);
            }
            catch (Exception e)
            {
                ApiError newError = null;

                try
                {
                    // A failed call's exception message is tried as an ApiError JSON body;
                    // anything that fails to parse falls back to the general error built at the
                    // top.
                    newError = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    newError = error;
                }

                errors(newError);
            }
        }

        /// <summary>
        /// POSTs to /1/{name} unless the URL's answer is cached, and caches a new answer under
        /// Account.
        /// </summary>
        static async Task Read<TRequest, TResult>(string name, ApiRequest<TRequest> request, Action<ApiResponse<TResult>> callback, Action<string> errors) where TRequest : new()
        {
            try
            {
                // Get URL
                string url = $"{Config.WebAPIURL}/1/{name}";

                // Keyed by URL only, like the other webapi reads.
                ApiResponse<TResult> respons = Cache.Instance.Get<ApiResponse<TResult>>(url);

                if (respons == null)
                {
                    string content = JsonConvert.SerializeObject(request);

                    // The token is read from Config.CurrentUser at call time, so a refreshed token
                    // is used by the next call.
                    respons = Json.DeserializeObject<ApiResponse<TResult>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Saved only after the answer has deserialized; a throw before this line
                    // leaves the cache unchanged.
                    respons.SaveCache<TResult>(url, CacheCategoryType.Account);
                }

                callback(respons);
            }
            catch (Exception e)
            {
                // Every failure, including one thrown inside callback, reaches errors as this same
                // text, and the exception itself is not passed on.
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// POSTs to /1/{name} and, once that succeeds, clears the given cache categories.
        /// </summary>
        static async Task Write<TRequest>(string name, ApiRequest<TRequest> request, Action<ApiResponse<BaseResultViewModel>> callback, Action<string> errors, params CacheCategoryType[] clears) where TRequest : new()
        {
            try
            {
                // Get URL
                string url = $"{Config.WebAPIURL}/1/{name}";

                string content = JsonConvert.SerializeObject(request);

                ApiResponse<BaseResultViewModel> respons = Json.DeserializeObject<ApiResponse<BaseResultViewModel>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // The clears run once the POST has returned and parsed, without checking
                // ReturnStatus. If the call throws, no category is cleared.
                foreach (var category in clears)
                {
                    respons.RemoveCache<BaseResultViewModel>(category);
                }

                callback(respons);
            }
            catch (Exception e)
            {
                // As in Read, each failure becomes the one fixed text.
                errors("Failed to retrieve data.");
            }
        }
    }
}
