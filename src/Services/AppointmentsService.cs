/*
 * Wraps the appointments web API in three static calls that report through callbacks instead of
 * return values. The read returns the scheduled list, using a short-lived cache entry keyed by its
 * URL. The two write calls change or cancel an appointment, then drop every Appointments-category
 * cache entry so the next read goes back to the server. Each call builds its URL from
 * Config.ServiceAPIURL and sends the current user's access token as a bearer header. Any exception
 * reaches errors as an ApiError, parsed from the exception message when that message is JSON and
 * otherwise the generic Config.GeneralAPIError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using API = SolraFen.ViewModels.API.Appointments;

using MonkeyCache;

namespace SolraFen.Services
{
    public static class AppointmentsService
    {
        public static async Task Appointments_GetScheduled_1(string accountNumber, string include, Action<API.Appointments_GetScheduled_1> callback, Action<ApiError> errors)
        {
            // Built up front as the fallback for when the exception message cannot be parsed as an
            // ApiError.
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/webapiAppointments/v1/appointments/{accountNumber}/scheduled?include={include}";
                // The cache key is the full URL including the include query, so each accountNumber
                // and include pair has its own entry; a miss returns null and leads to the request
                // below.
                var outCached = Cache.Instance.Get<API.Appointments_GetScheduled_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var output = Json.DeserializeObject<API.Appointments_GetScheduled_1>(resultString);
                    // Saved under the Appointments category so the set and cancel calls can evict
                    // it together with every other appointment entry.
                    Cache.Instance.Save(endpoint, output, CacheCategoryType.Appointments, null, 5.0);
                    // callback runs inside the try, so an exception it throws is also caught and
                    // reported through errors.
                    callback(output);
                }
                else
                {
                    callback(outCached);
                }
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    // Request failures are expected to carry the server's JSON error body in the
                    // message; a message that does not parse falls through to the generic error.
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Appointments_SetScheduled_1(string accountNumber, string appointmentId, API.Appointments_SetScheduled_1 request, Action<API.Appointments_SetScheduled_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };
            // Serialized before the try, so an exception here reaches the awaiting caller rather
            // than errors.
            var contents = Json.SerializeObject(request);

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/webapiAppointments/v1/appointments/{accountNumber}/scheduled/{appointmentId}/relationships/schedule";
                API.Appointments_SetScheduled_1 output = null;

                var strOut = await Http.SendRequest(HttpMethod.PATCH, endpoint, contents, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                output = Json.DeserializeObject<API.Appointments_SetScheduled_1>(strOut);

                // Clear the cache so we don't get old data next time
                Cache.Instance.Remove(CacheCategoryType.Appointments);

                callback(output);
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Appointments_CancelSchedule_1(string accountNumber, string appointmentId, API.Appointments_SetScheduled_1 request, Action<string> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };
            var contents = Json.SerializeObject(request);

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/webapiAppointments/v1/appointments/{accountNumber}/scheduled/{appointmentId}";

                var output = await Http.SendRequest(HttpMethod.DELETE, endpoint, contents, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // Clear the cache so we don't get old data next time
                Cache.Instance.Remove(CacheCategoryType.Appointments);

                callback(output);
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }
    }
}
