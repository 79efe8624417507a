/*
 * Reads and changes a customer's internet speed settings, using two backends. Account_* methods
 * POST serialized requests to Config.WebAPIURL and report failures as a fixed string. RateGroups
 * and OpenVault methods GET from Config.ServiceAPIURL and report failures as an ApiError. That
 * ApiError is parsed from the exception message when possible and otherwise is a generic one built
 * from Config.GeneralAPIError. Reads check Cache.Instance before sending and save what they fetch,
 * mostly in the Internet category. Account_SetSpeedChange_1 clears the Internet and Equipment
 * categories after a change, so the next read fetches fresh data.
 */
using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Engage;
using SolraFen.ViewModels.API.Envoy;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Threading.Tasks;
using HttpMethod = SolraFen.Utilities.HttpMethod;

namespace SolraFen.Services
{
    public static class InternetSpeedService
    {
        /// <summary>
        /// Returns the cached result when one exists for this exact request; otherwise it POSTs
        /// with the current user's bearer token and caches the reply.
        /// </summary>
        public static async Task Account_GetSpeedChange_1(ApiRequest<GetSpeedChangeRequest_1> request, Action<ApiResponse<GetSpeedChangeResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetSpeedChangeResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetSpeedChange_1";

                // The key is the URL with the GetSpeedChangeRequest_1 contents, so each modem has
                // its own cached entry.
                string content = JsonConvert.SerializeObject(request);

                // For example, the key is the endpoint URL immediately followed by the JSON text
                // of the whole request. Two requests that differ in any serialized field therefore
                // get separate entries.
                ApiResponse<GetSpeedChangeResult_1> speedChange = Cache.Instance.Get<ApiResponse<GetSpeedChangeResult_1>>(url + content);

                if (speedChange != null)
                {
                    callback(speedChange);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetSpeedChangeResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Saved under the same url + content key the lookup used, in the Internet
                    // category, so a category-wide removal clears it.
                    respons.SaveCache<GetSpeedChangeResult_1>(url + content, CacheCategoryType.Internet);

                    callback(respons);
                }
            }
            catch (Exception e)
            {
                // Because callback runs inside the try, an exception thrown by the callback itself
                // also ends up here and is reported as this message.
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Never reads the cache; it always sends the change and only touches the cache once a
        /// response has been parsed.
        /// </summary>
        public static async Task Account_SetSpeedChange_1(ApiRequest<SetSpeedChangeRequest_1> request, Action<ApiResponse<SetSpeedChangeResult_1>> callback, Action<string> errors)
        {
            try
            {
                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_SetSpeedChange_1";

                ApiResponse<SetSpeedChangeResult_1> respons = null;

                string content = JsonConvert.SerializeObject(request);

                respons = Json.DeserializeObject<ApiResponse<SetSpeedChangeResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // Both categories are cleared after a successful send, so later speed-change and
                // equipment reads go to the server again. If SendRequest or parsing throws, these
                // calls are skipped and the cache is left as it was.
                respons.RemoveCache<SetSpeedChangeResult_1>(CacheCategoryType.Internet);
                respons.RemoveCache<SetSpeedChangeResult_1>(CacheCategoryType.Equipment);

                callback(respons);
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Same cache-then-POST pattern as Account_GetSpeedChange_1, but keyed by URL only.
        /// </summary>
        public static async Task Account_GetSpeedRates_1(ApiRequest<BaseRequestViewModel> request, Action<ApiResponse<GetSpeedRatesResult_1>> callback, Action<string> errors)
        {
            try
            {
                ApiResponse<GetSpeedRatesResult_1> respons;


                // Get URL
                string url = $"{Config.WebAPIURL}/1/Account_GetSpeedRates_1";

                // The request body is not part of the key, so all callers share a single cached
                // rates entry.
                ApiResponse<GetSpeedRatesResult_1> account = Cache.Instance.Get<ApiResponse<GetSpeedRatesResult_1>>(url);

                string content = JsonConvert.SerializeObject(request);

                if (account != null)
                {
                    callback(account);
                }
                else
                {
                    respons = Json.DeserializeObject<ApiResponse<GetSpeedRatesResult_1>>(await Http.SendRequest(HttpMethod.POST, url, content, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    respons.SaveCache<GetSpeedRatesResult_1>(url, CacheCategoryType.Internet);
                    callback(respons);
                }
            }
            catch (Exception e)
            {
                errors("Failed to retrieve data.");
            }
        }

        /// <summary>
        /// Uncached GET against the engage service. rateGroup and serviceType are placed into the
        /// path and query exactly as given.
        /// </summary>
        public static async Task RateGroups_GetInternetRates_1(string rateGroup, string serviceType, Action<RateGroups_GetInternetRates_1> callback, Action<ApiError> errors)
        {

            // Built before the try so the catch has a fallback when the exception message is not
            // an ApiError JSON document.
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
                string url = $"{Config.ServiceAPIURL}/engage/v1/rateGroups/{rateGroup}/internetRates?serviceType={serviceType}";

                RateGroups_GetInternetRates_1 rates = Json.DeserializeObject<RateGroups_GetInternetRates_1>(await Http.SendRequest(HttpMethod.GET, url, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // An exception thrown inside callback is caught below and routed to errors like a
                // request failure.
                callback(rates);

            }
            catch (Exception e)
            {
                ApiError newError = null;

                try
                {
                    // The exception message is tried as an ApiError JSON body. If parsing throws,
                    // the generic error built above is used instead.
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
        /// Fetches bandwidth data as XML rather than JSON, caching the deserialized object under
        /// the full query URL.
        /// </summary>
        public static async Task OpenVault_GetBandwidth_1(string accountNumber, string macAddress, string zipCode, Action<OpenVault_GetBandwidth_1> callback, Action<ApiError> errors)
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
                string url = $"{Config.ServiceAPIURL}/envoy/v1/openvault/um/data.action?accountNumber={accountNumber}&macAddress={macAddress}&zipCode={zipCode}";

                // The key includes accountNumber, macAddress and zipCode, so each combination is
                // cached separately.
                OpenVault_GetBandwidth_1 speed = Cache.Instance.Get<OpenVault_GetBandwidth_1>(url);

                if (speed != null)
                {
                    callback(speed);
                }
                else
                {
                    string data = await Http.SendRequest(HttpMethod.GET, url, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                    // The reply is parsed with XmlSerializer into OpenVault_GetBandwidth_1; a
                    // malformed document throws and goes to the catch.
                    XmlSerializer serializer = new XmlSerializer(typeof(OpenVault_GetBandwidth_1));
                    // With DtdProcessing.Ignore and a null XmlResolver, DOCTYPE declarations are
                    // skipped and no external resources are loaded while reading.
                    using (StringReader reader = new StringReader(data))
                    using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                    {
                        speed = (OpenVault_GetBandwidth_1)serializer.Deserialize(xmlReader);

                        // A null result is not cached, but the callback still receives it.
                        if (speed != null)
                        {
                            Cache.Instance.Save(url, speed, CacheCategoryType.Internet);
                        }

                        callback(speed);

                        // Returning from inside the using blocks still disposes both readers.
                        return;
                    }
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
        /// Same XML fetch-and-cache flow as OpenVault_GetBandwidth_1, keyed by report, date and
        /// macAddress.
        /// </summary>
        public static async Task OpenVault_GetReport_1(string report, string date, string macAddress, Action<OpenVault_GetReport_1> callback, Action<ApiError> errors)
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
                string url = $"{Config.ServiceAPIURL}/envoy/v1/openvault/onm/reportViewXml.html?Report={report}&Date={date}&ObjName={macAddress}";

                OpenVault_GetReport_1 speedTest = Cache.Instance.Get<OpenVault_GetReport_1>(url);

                if (speedTest != null)
                {
                    callback(speedTest);
                }
                else
                {
                    string data = await Http.SendRequest(HttpMethod.GET, url, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                    XmlSerializer serializer = new XmlSerializer(typeof(OpenVault_GetReport_1));
                    using (StringReader reader = new StringReader(data))
                    using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                    {
                        // Any deserialization failure throws here and is turned into an ApiError
                        // by the catch.
                        speedTest = (OpenVault_GetReport_1)serializer.Deserialize(xmlReader);

                        if (speedTest != null)
                        {
                            // Cached in the Internet category, so Account_SetSpeedChange_1's
                            // removal of that category clears it too.
                            Cache.Instance.Save(url, speedTest, CacheCategoryType.Internet);
                        }

                        callback(speedTest);

                        return;
                    }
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
