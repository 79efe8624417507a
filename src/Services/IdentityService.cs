/*
 * Wraps the identity endpoints of the service API under /envoy/v1/identity as async calls that
 * report through a success callback and an error callback instead of return values. Each method
 * builds its URL from Config.ServiceAPIURL, sends it through Http.SendRequest with the current
 * user's bearer token, and deserializes the body where a typed result is expected. The three read
 * methods consult the shared Cache, keyed by the full URL, before going to the network. The
 * create, update and delete methods clear the whole Account cache category so that later reads
 * refetch. Exceptions are caught and turned into an ApiError for the error callback.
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
    /// <summary>
    /// Holds no state of its own; it reads Config and shares Cache with other services. Callers
    /// await the Task but receive results only through the callbacks.
    /// </summary>
    public static class IdentityService
    {
        /// <summary>
        /// POSTs the new user and passes the server's user record, parsed as Identity_GetUser_1, to
        /// callback. include is copied into the query string unchanged, so an empty value sends
        /// include= with nothing after it.
        /// </summary>
        public static async Task Identity_CreateUser_1(string include, Identity_CreateUser_1 request, Action<Identity_GetUser_1> callback, Action<ApiError> errors)
        {
            // Fallback error with the general message, used when the caught exception's message
            // cannot be parsed as an ApiError.
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            // Serialized before the try, so a failure here leaves the method as a faulted Task and
            // never reaches errors.
            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/user?include={include}";

                Identity_GetUser_1 response = null;

                response = Json.DeserializeObject<Identity_GetUser_1>(await Http.SendRequest(HttpMethod.POST, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // Cleared before callback runs, so a callback that reads the user again through
                // Identity_GetUser_1 misses the cache and fetches the new state.
                Cache.Instance.Remove(CacheCategoryType.Account);

                // callback runs inside the try, so an exception it throws is caught below and also
                // reported through errors.
                callback(response);
            }
            catch (Exception ex)
            {
                ApiError err = null;
                try
                {
                    // The exception message is treated as a possible JSON error body from the
                    // server; if parsing it throws, the general error is used instead.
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
        /// Returns one user, taken from the cache when an entry for this exact URL exists and from
        /// the network otherwise.
        /// </summary>
        public static async Task Identity_GetUser_1(string username, string include, Action<Identity_GetUser_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                // The URL doubles as the cache key, so the same username with include=a and
                // include=b gives two separate entries and two network fetches.
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/user/{username}?include={include}";

                var cachedResponse = Cache.Instance.Get<Identity_GetUser_1>(endpoint);

                // A null from the cache counts as a miss.
                if (cachedResponse == null)
                {
                    var response = Json.DeserializeObject<Identity_GetUser_1>(await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Filed under Account, so any create, update or delete in this class removes
                    // it together with the other account reads.
                    Cache.Instance.Save<Identity_GetUser_1>(endpoint, response, CacheCategoryType.Account, createdDate: null, expiredIn: 5);

                    callback(response);
                }
                else
                {
                    // On a hit no request is sent, so no token is needed for the call to succeed.
                    callback(cachedResponse);
                }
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
        /// Follows the same cache-then-network path as Identity_GetUser_1, but for the children
        /// list of username.
        /// </summary>
        public static async Task Identity_GetUserChildren_1(string username, string include, Action<Identity_GetUserChildren_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/user/{username}/children?include={include}";

                var cachedResponse = Cache.Instance.Get<Identity_GetUserChildren_1>(endpoint);

                if (cachedResponse == null)
                {
                    var response = Json.DeserializeObject<Identity_GetUserChildren_1>(await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    // Shares the Account category with the user entry, so one Remove in a mutating
                    // method clears both.
                    Cache.Instance.Save<Identity_GetUserChildren_1>(endpoint, response, CacheCategoryType.Account, createdDate: null, expiredIn: 5);

                    callback(response);
                }
                else
                {
                    callback(cachedResponse);
                }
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
        /// Has no include parameter, so there is one cache key per username.
        /// Identity_UpdateParentalControls_1 sends its PATCH to this same URL.
        /// </summary>
        public static async Task Identity_GetParentalControls_1(string username, Action<Identity_GetParentalControls_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/parentalControls/{username}";

                var cachedResponse = Cache.Instance.Get<Identity_GetParentalControls_1>(endpoint);

                if (cachedResponse == null)
                {
                    var response = Json.DeserializeObject<Identity_GetParentalControls_1>(await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                    Cache.Instance.Save<Identity_GetParentalControls_1>(endpoint, response, CacheCategoryType.Account, createdDate: null, expiredIn: 5);

                    callback(response);
                }
                else
                {
                    callback(cachedResponse);
                }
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
        /// The PATCH body is whatever request serializes to. The response is parsed as the full
        /// user record.
        /// </summary>
        public static async Task Identity_UpdateUser_1(string username, Identity_UpdateUser_1 request, Action<Identity_GetUser_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/user/{username}";

                Identity_GetUser_1 response = null;

                response = Json.DeserializeObject<Identity_GetUser_1>(await Http.SendRequest(HttpMethod.PATCH, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

                // Clears every Account entry, not just this user's URL, because children lists and
                // parental controls are cached in the same category.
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
        /// PATCHes a child under the parent's URL and passes the child's updated record, parsed as
        /// Identity_GetUser_1, to callback.
        /// </summary>
        public static async Task Identity_UpdateUserChild_1(string parentUsername, string childUsername, Identity_UpdateUserChild_1 request, Action<Identity_GetUser_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/user/{parentUsername}/child/{childUsername}";

                Identity_GetUser_1 response = null;

                response = Json.DeserializeObject<Identity_GetUser_1>(await Http.SendRequest(HttpMethod.PATCH, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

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
        /// Updates parental controls and returns the resulting controls. It clears the cache so the
        /// next Identity_GetParentalControls_1 call refetches.
        /// </summary>
        public static async Task Identity_UpdateParentalControls_1(string username, Identity_UpdateParentalControls_1 request, Action<Identity_GetParentalControls_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/parentalControls/{username}";

                Identity_GetParentalControls_1 response = null;

                response = Json.DeserializeObject<Identity_GetParentalControls_1>(await Http.SendRequest(HttpMethod.PATCH, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken));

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
        /// Passes the raw response body to callback without parsing it, and leaves the cache
        /// untouched.
        /// </summary>
        public static async Task Identity_RecoverPassword_1(Identity_RecoverPassword_1 request, Action<string> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/recoverPassword";

                // The current user's access token is sent even on this recovery call; before
                // sign-in there is none and the call goes without it.
                var response = await Http.SendRequest(HttpMethod.POST, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser?.AccessToken);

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
        /// Also returns the raw response string and leaves the cache untouched.
        /// </summary>
        public static async Task Identity_ResendConfirmation_1(Identity_ResendConfirmation_1 request, Action<string> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            var requestJson = Json.SerializeObject(request);

            try
            {
                var endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/resendConfirmation";

                // Unlike the recovery call, this reads the token without a null check. If there is
                // no current user, that access throws inside the try and is reported through
                // errors.
                var response = await Http.SendRequest(HttpMethod.POST, endpoint, requestJson, HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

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
        /// Sends a DELETE with an empty body and passes the raw response string on.
        /// </summary>
        public static async Task Identity_DeleteChild_1(string parentUsername, string childUsername, Action<string> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                string endpoint = Config.ServiceAPIURL + $"/envoy/v1/identity/user/{parentUsername}/child/{childUsername}";

                var response = await Http.SendRequest(HttpMethod.DELETE, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // Reached only after the request succeeds, since a throw skips straight to the
                // catch and leaves the cache as it was.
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
