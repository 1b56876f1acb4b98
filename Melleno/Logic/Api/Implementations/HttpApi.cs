/*
 * Sends JSON requests over one shared HttpClient and wraps every answer in an ApiResponse. Get,
 * Post, Put, Patch and Delete all go through Send, and the three that take data serialize it first
 * through ISerializer. Send checks connectivity, sends the request, records the status and passes
 * it to IHttpStatusChecker. It then renews the token on a 401 and deserializes the body. Headers
 * set through the two setters stay on the client and go out with every later request, so they must
 * be set before the calls that need them.
 */
using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Helpers.Interfaces;
using Melleno.Models.ApiModels;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Melleno.Logic.Api.Implementations
{
    public class HttpApi : IHttpApi
    {
        /// <summary>
        /// One client for the life of this object; its BaseAddress and default headers are shared
        /// by all requests.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ISerializer _serializer;
        private readonly ILoggerClass _loggerClass;
        private readonly IRenewToken _renewToken;
        private readonly IInternet _internet;
        private readonly IHttpStatusChecker _httpStatusChecker;

        /// <summary>
        /// Raised after a 401 on any url that does not contain "loginandrights", once the token
        /// renewal has been awaited.
        /// </summary>
        public event EventHandler UserNotAuthorized;

        /// <summary>
        /// Request urls are relative to baseUrl, so it has to end with "/".
        /// </summary>
        public HttpApi(string baseUrl, ISerializer serializer, ILoggerClass loggerClass, IRenewToken renewToken, IInternet internet, IHttpStatusChecker httpStatusChecker)
        {
            // Relative urls resolve against this base. A base ending in "rest/v1/" plus "light"
            // gives "rest/v1/light", but without the trailing slash the last segment is replaced,
            // giving "rest/light".
            _httpClient = new HttpClient() { BaseAddress = new Uri(baseUrl) };
            _serializer = serializer;
            _loggerClass = loggerClass;
            _renewToken = renewToken;
            _internet = internet;
            _httpStatusChecker = httpStatusChecker;
        }

        public void SetAuthenticationHeaderValue(AuthenticationHeaderValue value)
        {
            _httpClient.DefaultRequestHeaders.Authorization = value;
        }

        public void SetLanguageHeader(string key, string value)
        {
            // Remove comes first so the key keeps exactly one value; Add alone would append to
            // values already on the key.
            _httpClient.DefaultRequestHeaders.Remove(key);
            _httpClient.DefaultRequestHeaders.Add(key, value);
        }

        public Task<ApiResponse<TReturn>> Get<TReturn>(string url) where TReturn : class
        {
            return Send<TReturn>(HttpMethod.Get, url, null);
        }

        public Task<ApiResponse<TReturn>> Patch<TReturn, TData>(string url, TData data) where TReturn : class
        {
            return Send<TReturn>(new HttpMethod("PATCH"), url, GetContent(data));
        }

        public Task<ApiResponse<TReturn>> Post<TReturn, TData>(string url, TData data) where TReturn : class
        {
            return Send<TReturn>(HttpMethod.Post, url, GetContent(data));
        }

        public Task<ApiResponse<TReturn>> Put<TReturn, TData>(string url, TData data) where TReturn : class
        {
            return Send<TReturn>(HttpMethod.Put, url, GetContent(data));
        }

        public Task<ApiResponse<TReturn>> Delete<TReturn>(string url) where TReturn : class
        {
            return Send<TReturn>(HttpMethod.Delete, url, null);
        }

        private HttpContent GetContent<TData>(TData data)
        {
            // Request bodies are always UTF-8 text with the application/json content type.
            return new StringContent(_serializer.Serialize(data), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// The body is deserialized whatever the status, so a refusal's text reaches the caller; a
        /// string result is the body itself.
        /// </summary>
        private async Task<ApiResponse<TReturn>> Send<TReturn>(HttpMethod method, string url, HttpContent content) where TReturn : class
        {
            var result = new ApiResponse<TReturn>();
            // When offline, nothing is sent and the new result comes back with ApiResponse's
            // defaults and no Response.
            if (!_internet.IsConnected(url))
            {
                return result;
            }

            try
            {
                var response = await _httpClient.SendAsync(new HttpRequestMessage(method, url) { Content = content });
                var body = await response.Content.ReadAsStringAsync();
                // Status and success are recorded before deserializing. If deserializing then
                // throws, the caught result still carries the status code, but WasSuccessful is
                // set to false.
                result.HttpStatusCode = response.StatusCode;
                result.WasSuccessful = response.IsSuccessStatusCode;

                _httpStatusChecker.CheckHttpStatus(url, response.StatusCode);
                // A refused sign-in is the answer itself; renewing the token would sign in again
                // with the same stored credentials.
                if (response.StatusCode == HttpStatusCode.Unauthorized && !url.Contains("loginandrights"))
                {
                    // The original request is not repeated: the caller still gets this 401 result,
                    // and the event fires whatever RunProccess returns.
                    await _renewToken.RunProccess();
                    UserNotAuthorized?.Invoke(this, EventArgs.Empty);
                }

                if (typeof(TReturn) == typeof(string))
                {
                    // When TReturn is string this cast always succeeds, and the raw body is
                    // returned whether or not it is JSON.
                    result.Response = body as TReturn;
                }
                else
                {
                    result.Response = _serializer.DeSerialize<TReturn>(body);
                }
            }
            catch (Exception ex)
            {
                _loggerClass.LogError(url + " " + ex.Message);
                // Send, read and deserialize errors all end here; they are logged with the url and
                // never rethrown.
                result.WasSuccessful = false;
            }

            return result;
        }
    }
}
