/*
 * Wraps the voicemail web API for reading the account, boxes, box settings and messages,
 * downloading a message as MP3, deleting a message and calling a feature-management endpoint. All
 * of these report through callbacks rather than return values. The read calls check the cache
 * under their full URL first. On a miss they fetch with the current user's bearer token, and most
 * save the result under the Voicemail category, which the delete call clears so later reads go
 * back to the server. Every method turns a caught exception into an ApiError for errors, parsed
 * from the exception message when that is JSON and otherwise the generic Config.GeneralAPIError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolraFen.Models;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API.Envoy;

using MonkeyCache;

namespace SolraFen.Services
{
    public static class VoicemailService
    {
        public static async Task Voicemail_GetAccount_1(string accountNumber, Action<Voicemail_GetAccount_1> callback, Action<ApiError> errors)
        {
            // Fallback for when the exception message is not a JSON ApiError.
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}";
                // Keyed by the full URL, so each account has its own entry; null means a miss.
                var outCached = Cache.Instance.Get<Voicemail_GetAccount_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var output = Json.DeserializeObject<Voicemail_GetAccount_1>(resultString);
                    // Saved under Voicemail so Voicemail_DeleteMessage_1 can evict it.
                    Cache.Instance.Save(endpoint, output, CacheCategoryType.Voicemail, null, 5.0);
                    // callback is inside the try, so if it throws, the exception is routed to
                    // errors like a request failure.
                    callback(output);
                } else
                {
                    // A hit goes to callback without any request.
                    callback(outCached);
                }
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    // A JSON message becomes the ApiError passed to errors; if deserializing the
                    // message throws, the generic error is used instead.
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_GetBoxes_1(string accountNumber, Action<Voicemail_GetBoxes_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes";
                // The box list has its own key, separate from the account entry even though both
                // contain the account number.
                var outCached = Cache.Instance.Get<Voicemail_GetBoxes_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var output = Json.DeserializeObject<Voicemail_GetBoxes_1>(resultString);
                    // Same category as the account entry, so one delete evicts both.
                    Cache.Instance.Save(endpoint, output, CacheCategoryType.Voicemail, null, 5.0);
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
                    // errors runs once per caught exception, with either the parsed error or the
                    // generic one.
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_GetBox_1(string accountNumber, string boxId, Action<Voicemail_GetBox_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes/{boxId}";
                // The key includes boxId, so each box is cached separately under the Voicemail
                // category.
                var outCached = Cache.Instance.Get<Voicemail_GetBox_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var output = Json.DeserializeObject<Voicemail_GetBox_1>(resultString);
                    // The deserialized value goes to Save and callback without a null check.
                    Cache.Instance.Save(endpoint, output, CacheCategoryType.Voicemail, null, 5.0);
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
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_GetBoxSettings_1(string accountNumber, string boxId, Action<Voicemail_GetBoxSettings_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes/{boxId}/settings";
                // A cached entry for the settings URL is used if one exists; on a miss the fresh
                // settings are passed straight to callback.
                var outCached = Cache.Instance.Get<Voicemail_GetBoxSettings_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    // Deserialized settings go to callback without a null check, as in the other
                    // reads.
                    var output = Json.DeserializeObject<Voicemail_GetBoxSettings_1>(resultString);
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
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_GetMessages_1(string accountNumber, string boxId, Action<Voicemail_GetMessages_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes/{boxId}/messages";
                // The message list is keyed per box; after a delete,
                // Cache.Instance.Remove(CacheCategoryType.Voicemail) clears it so the list is
                // fetched again without the removed message.
                var outCached = Cache.Instance.Get<Voicemail_GetMessages_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var output = Json.DeserializeObject<Voicemail_GetMessages_1>(resultString);
                    // Later calls are served from this entry until a delete clears the category or
                    // the cache no longer returns it.
                    Cache.Instance.Save(endpoint, output, CacheCategoryType.Voicemail, null, 5.0);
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
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_GetMessage_1(string accountNumber, string boxId, string messageId, Action<Voicemail_GetMessage_1> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes/{boxId}/messages/{messageId}";
                // Each message is keyed by account, box and messageId, so reading one message does
                // not refresh the list entry.
                var outCached = Cache.Instance.Get<Voicemail_GetMessage_1>(endpoint, null);

                if (outCached == null)
                {
                    var resultString = await Http.SendRequest(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                    var output = Json.DeserializeObject<Voicemail_GetMessage_1>(resultString);
                    Cache.Instance.Save(endpoint, output, CacheCategoryType.Voicemail, null, 5.0);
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
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_GetMessageMp3_1(string accountNumber, string boxId, string messageId, Action<byte[]> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes/{boxId}/messages/{messageId}/mp3";
                // Uses Http.GetBytes for the raw audio; the bytes are never cached, so every call
                // downloads them again.
                var bytes = await Http.GetBytes(HttpMethod.GET, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // A null or zero-length body counts as failure: errors gets the generic error and
                // callback is not called.
                if (bytes != null && bytes.Length > 0)
                {
                    callback(bytes);
                } else
                {
                    errors(error);
                }
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    // GetBytes failures take the same path as the text requests: the message is
                    // tried as JSON, then the generic error is used.
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        public static async Task Voicemail_DeleteMessage_1(string accountNumber, string boxId, string messageId, Action<string> callback, Action<ApiError> errors)
        {
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                var endpoint = $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/boxes/{boxId}/messages/{messageId}";
                // The message id goes in the path and the body is empty; callback receives the raw
                // response string.
                var result = await Http.SendRequest(HttpMethod.DELETE, endpoint, "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);

                // Clear the cache so we don't get old data next time
                Cache.Instance.Remove(CacheCategoryType.Voicemail);

                // Reached only when the delete succeeded and the Voicemail entries were dropped; a
                // failed delete skips both and leaves the cached data in place.
                callback(result);
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    // A failed delete reports the parsed or generic error without touching the
                    // cache.
                    result = Json.DeserializeObject<ApiError>(e.Message);
                }
                catch
                {
                    result = error;
                }
                errors(result);
            }
        }

        /// <summary>
        /// Calls the feature-management endpoint for an account and reports the outcome as text,
        /// not as a deserialized model.
        /// </summary>
        public static async Task Voicemail_ManageFeatures_1(string accountNumber, Action<string> callback, Action<ApiError> errors)
        {
            // Fallback passed to errors from either catch when nothing more specific is available.
            var error = new ApiError { Errors = new List<ApiErrorDetails> { new ApiErrorDetails { Detail = Config.GeneralAPIError } } };

            try
            {
                // The inner try absorbs the request's own exception, so this method treats a
                // thrown request as its normal outcome.
                try
                {
                    // This will probably not respond, so we'll put it within a try catch.
                    await Http.SendRequest(HttpMethod.GET, $"{Config.ServiceAPIURL}/envoy/v1/voicemail/{accountNumber}/manageFeatures", "", HttpHeaderAuthType.Bearer, Config.CurrentUser.AccessToken);
                }
                catch (Exception ex)
                {
                    // Interpolating the exception yields its ToString text, which includes the
                    // type name and message and, when present, the stack trace; callback receives
                    // that whole text, not a parsed ApiError.
                    var error_message = $"{ex}";
                    
                    if (error_message != null && error_message.Length > 0)
                    {
                        callback(error_message);
                    }
                    else
                    {
                        // Runs only if the exception text is empty, in which case the generic
                        // error is passed.
                        errors(error);
                    }
                }
            }
            catch (Exception e)
            {
                ApiError result = null;
                try
                {
                    // Reached only if the inner callback or errors throws; errors alone reports it.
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
