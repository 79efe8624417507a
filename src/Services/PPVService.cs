/*
 * Reads and orders pay-per-view data. Each read checks Cache.Instance first, fetches on a miss,
 * saves the result and then calls the callback. Account_GetActivePPV_1 POSTs to the web API and
 * caches via SaveCache. The envoy methods GET from Config.ServiceAPIURL and save under the PPV
 * category. Order_PPVEvent_1 removes the two event-list keys that PPV_By_Account builds, so a list
 * read after an order is fetched again. Failures reach errors either as a fixed string or as an
 * ApiError parsed from the exception message, falling back to Config.GeneralAPIError.
 */
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace SolraFen.Services
{
    public static class PPVService
    {
        /// <summary>
        /// Keyed by URL only, so all requests share one cached active-PPV entry.
        /// </summary>
        public static async Task Account_GetActivePPV_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetPPVResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetPPVResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetActivePPV_1";

                // A cache hit skips the network; the serialized request below is only sent on a
                // miss.
                ApiResponse<GetPPVResult_1> account = Cache.Instance.Get<ApiResponse<GetPPVResult_1>>(url);

                string content = JsonConvert.SerializeObject(request);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetPPVResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    respons.SaveCache<GetPPVResult_1>(url, CacheCategoryType.Undefined);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Posts the order body for the account and passes the raw response text to callback
        /// unparsed.
        /// </summary>
        public static async Task Order_PPVEvent_1(string accountNumber, PPV_Order_1 request, Action<string> callback, Action<ApiError> errors)
        {
            ApiError error = new ApiError()
            {
                Errors =
                  new System.Collections.Generic.List<ApiErrorDetails>
                  {
                        new ApiErrorDetails()
                        {
                            Detail = Config.GeneralAPIError
                        }
                  }
            };

            try
            {
                // Get URL
                string url = $"{Config.ServiceAPIURL}/envoy/v1/ppv_events/{accountNumber}/order";

                string content = Json.SerializeObject(request);

                // If this throws, the cache removals below are skipped and errors receives an
                // ApiError.
                string response = await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // These two strings are exactly the URLs PPV_By_Account builds for getIncluded
                // true and false. A PPV_Account_1 entry cached with another include value is not
                // removed here.
                Cache.Instance.Remove($"{Config.ServiceAPIURL}/envoy/v1/ppv_events/{accountNumber}?include=showsHD,showsSD");
                Cache.Instance.Remove($"{Config.ServiceAPIURL}/envoy/v1/ppv_events/{accountNumber}");

                callback(response);
            }
            catch (Exception e)
            {
                // The message is tried as ApiError JSON; if parsing throws, the prebuilt generic
                // error is used.
                ApiError newError = null;

                try
                {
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
        /// getIncluded selects between two distinct cache keys and URLs for the same account. The
        /// serialized request is passed as the GET body.
        /// </summary>
        public static async Task PPV_By_Account(ApiRequest<EmptyRequestViewModel> request, Action<ApiPPVResponse> callback, Action<string> errors, string accountNumber, bool getIncluded)
        {
            try
            {
                ApiPPVResponse respons;

                // Get URL
                string url = "";
                // For example, for account 123 with getIncluded true, the key ends in
                // /ppv_events/123?include=showsHD,showsSD. That is one of the two keys
                // Order_PPVEvent_1 removes.
                if (getIncluded)
                {
                    url = $"{Config.ServiceAPIURL}/envoy/v1/ppv_events/{accountNumber}?include=showsHD,showsSD";
                }
                else
                {
                    url = $"{Config.ServiceAPIURL}/envoy/v1/ppv_events/{accountNumber}";
                }

                ApiPPVResponse account = Cache.Instance.Get<ApiPPVResponse>(url);

                string content = JsonConvert.SerializeObject(request);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiPPVResponse>(await Http.SendRequest(HttpMethod.GET, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
                    // The response is saved even if parsing returned null.
                    Cache.Instance.Save(url, respons, CacheCategoryType.PPV);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// The caller supplies include freely, and each value produces its own cache key.
        /// </summary>
        public static async Task PPV_Account_1(string accountNumber, string include, Action<PPV_Account_1> callback, Action<ApiError> errors)
        {
            ApiError error = new ApiError()
            {
                Errors =
                  new System.Collections.Generic.List<ApiErrorDetails>
                  {
                        new ApiErrorDetails()
                        {
                            Detail = Config.GeneralAPIError
                        }
                  }
            };

            try
            {
                // Get URL
                string url = $"{Config.ServiceAPIURL}/envoy/v1/ppv_events/{accountNumber}?include={include}";

                // A hit returns the cached object without contacting the server.
                PPV_Account_1 account = Cache.Instance.Get<PPV_Account_1>(url);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    account = Json.DeserializeObject<PPV_Account_1>(await Http.SendRequest(HttpMethod.GET, url, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
                    Cache.Instance.Save(url, account, CacheCategoryType.PPV);
                    callback(account);
                }
            }
            catch (Exception e)
            {
                ApiError newError = null;

                try
                {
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
        /// Caches each show's order data under its own URL in the PPV category.
        /// </summary>
        public static async Task PPV_Show_1(string showId, Action<PPV_Show_1> callback, Action<ApiError> errors)
        {
            ApiError error = new ApiError()
            {
                Errors =
                  new System.Collections.Generic.List<ApiErrorDetails>
                  {
                        new ApiErrorDetails()
                        {
                            Detail = Config.GeneralAPIError
                        }
                  }
            };

            try
            {
                // Get URL
                string url = $"{Config.ServiceAPIURL}/envoy/v1/ppv_orders/{showId}";

                // Order_PPVEvent_1 does not remove these keys.
                PPV_Show_1 show = Cache.Instance.Get<PPV_Show_1>(url);

                if (show != null)
                {
                    callback(show);
                }
                else
                {
                    show = Json.DeserializeObject<PPV_Show_1>(await Http.SendRequest(HttpMethod.GET, url, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));
                    Cache.Instance.Save(url, show, CacheCategoryType.PPV);
                    callback(show);
                }
            }
            catch (Exception e)
            {
                ApiError newError = null;

                try
                {
                    newError = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    newError = error;
                }

                errors(newError);
            }
        }
    }
}
