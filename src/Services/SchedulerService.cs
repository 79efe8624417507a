/*
 * Asks the scheduler API for open slots for an account, passing four filters as query parameters.
 * The deserialized slots go to callback, and failures reach errors as an ApiError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using API = SolraFen.ViewModels.API.Scheduler;

namespace SolraFen.Services
{
    public static class SchedulerService
    {
        public static async Task Scheduler_GetAvailableSchedule_1(string accountNumber, string qCode,string dayCount, string points, string startDate, Action<API.Scheduler_GetAvailableSchedule_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                // Values are inserted as given, without encoding; for example qCode A1, dayCount 7
                // and points 3 give filter[qCode]=A1&filter[dayCount]=7&filter[points]=3, followed
                // by the startDate filter.
                var filters = $"filter[qCode]={qCode}&filter[dayCount]={dayCount}&filter[points]={points}&filter[startDate]={startDate}";
                var endpoint = $"{Config.ServiceAPIURL}/webapiScheduler/v1/schedule/{accountNumber}/available?{filters}";
                var output = Cache.Instance.Get<API.Scheduler_GetAvailableSchedule_1>(endpoint, null);

                // The request is sent on every call, and the slots are not saved to the cache.
                var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                output = Json.DeserializeObject<API.Scheduler_GetAvailableSchedule_1>(resultString);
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
