/*
 * Sends one HTTP request per call through a single shared HttpClient and returns the response body
 * as text or as bytes. Both public methods hand their arguments to Send. Send builds the request,
 * adds the auth and User-Agent headers and a JSON body when there is one, and throws on a failed
 * status before anything is read. The public methods then read the body and dispose the response.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using SolraFen.Shared;

namespace SolraFen.Utilities
{
    /// <summary>
    /// Sends the services' calls. A non-success status throws with the server's body as the
    /// message, which the services parse as ApiError.
    /// </summary>
    public static class Http
    {
        static readonly HttpClient client = new HttpClient();

        public static async Task<string> SendRequest(HttpMethod method, string url, string content, HttpHeaderAuthType authType, string token)
        {
            using (var response = await Send(method, url, content, authType, token))
            {
                return await response.Content.ReadAsStringAsync();
            }
        }

        public static async Task<byte[]> GetBytes(HttpMethod method, string url, string content, HttpHeaderAuthType authType, string token)
        {
            using (var response = await Send(method, url, content, authType, token))
            {
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        static async Task<HttpResponseMessage> Send(HttpMethod method, string url, string content, HttpHeaderAuthType authType, string token)
        {
            // The method enum's name becomes the HTTP verb, so each member must be named as a
            // valid verb such as GET.
            var request = new HttpRequestMessage(new System.Net.Http.HttpMethod(method.ToString()), url);

            if (authType != HttpHeaderAuthType.None)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue(authType.ToString(), token);
            }

            request.Headers.TryAddWithoutValidation("User-Agent", Config.UserAgent);

            if (method != HttpMethod.GET && !string.IsNullOrEmpty(content))
            {
                request.Content = new StringContent(content, Encoding.UTF8, "application/json");
            }

            var response = await client.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                var body = await response.Content.ReadAsStringAsync();
                // Disposed here because the caller gets the exception, not the response.
                response.Dispose();
                throw new Exception(body);
            }

            return response;
        }
    }
}
