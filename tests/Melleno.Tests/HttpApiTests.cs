/*
 * Drives HttpApi against Server, a local HttpListener that answers every request with one fixed
 * status and body and records the headers, path and body of each request. NewApi wires the API to
 * stub collaborators: RenewToken counts renewals, Internet reports a connection, StatusChecker
 * does nothing and Logger keeps only errors. The tests check that headers set once stay on later
 * requests, that a string result is the raw body, that a 401 triggers one renewal and one
 * UserNotAuthorized event, and that an unreachable server yields an unsuccessful response with one
 * logged error.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Melleno.Logic.Api.Implementations;
using Melleno.Logic.Helpers.Implementations;
using Melleno.Logic.Helpers.Interfaces;
using Melleno.Models.ApiModels;
using Xunit;

namespace Melleno.Tests
{
    public class HttpApiTests
    {
        [Fact]
        public async Task HeadersSetOnceGoWithEveryLaterRequest()
        {
            using var server = new Server("{\"valid\":false,\"text\":\"no\"}");
            var api = NewApi(server.BaseUrl, new RenewToken());
            api.SetAuthenticationHeaderValue(new AuthenticationHeaderValue("Bearer", "t1"));
            api.SetLanguageHeader("Accept-Language", "hu");
            // Setting the same header name a second time replaces the first value, so the request
            // carries only "de".
            api.SetLanguageHeader("Accept-Language", "de");

            // Two requests are sent and the assertions read index 1, which shows the headers were
            // still attached after the first request.
            await api.Get<BaseResponse>("melleno/messages?a=1");
            var response = await api.Get<BaseResponse>("melleno/light?a=1");

            // The relative path is appended to the base URL's path, and AbsolutePath drops the
            // "?a=1" query.
            Assert.Equal("/rest/v1/melleno/light", server.Paths[1]);
            Assert.Equal("Bearer t1", server.Headers[1]["Authorization"]);
            Assert.Equal("de", server.Headers[1]["Accept-Language"]);
            // WasSuccessful reflects the HTTP exchange, not the body, so it is true even though
            // the body's valid field is false.
            Assert.True(response.WasSuccessful);
            Assert.False(response.Response.valid);
            Assert.Equal("no", response.Response.text);
        }

        [Fact]
        public async Task StringResultIsTheBodyItself()
        {
            using var server = new Server("<html><body>Hello</body></html>");
            var api = NewApi(server.BaseUrl, new RenewToken());

            // With string as the result type the body is returned unparsed, so non-JSON content
            // works.
            var response = await api.Get<string>("melleno/messages/1");

            Assert.True(response.WasSuccessful);
            Assert.Equal("<html><body>Hello</body></html>", response.Response);
        }

        [Fact]
        public async Task UnauthorizedRenewsTheTokenAndRaisesUserNotAuthorized()
        {
            // Every request gets 401, so the response is unsuccessful whatever the body says.
            using var server = new Server("{}", HttpStatusCode.Unauthorized);
            var renewToken = new RenewToken();
            var api = NewApi(server.BaseUrl, renewToken);
            var raised = 0;
            api.UserNotAuthorized += (sender, e) => raised++;

            var response = await api.Post<BaseResponse, AcceptMessageRequest>("melleno/favourites", new AcceptMessageRequest { accepted = true });

            Assert.False(response.WasSuccessful);
            Assert.Equal(HttpStatusCode.Unauthorized, response.HttpStatusCode);
            // The request object is serialized as JSON in the POST body, with property names kept
            // as declared.
            Assert.Equal("{\"accepted\":true}", server.Bodies[0]);
            // A single 401 leads to exactly one renewal attempt and one UserNotAuthorized event.
            Assert.Equal(1, renewToken.Runs);
            Assert.Equal(1, raised);
        }

        [Fact]
        public async Task ServerNotReachableGivesUnsuccessfulResponse()
        {
            var logger = new Logger();
            // Built directly instead of through NewApi so the test can hold the Logger; nothing
            // listens on the port FreePort returns, so the connection fails.
            var api = new HttpApi($"http://127.0.0.1:{FreePort()}/rest/v1/", new JsonSerializer(), logger, new RenewToken(), new Internet(), new StatusChecker());

            var response = await api.Get<BaseResponse>("melleno/light");

            Assert.False(response.WasSuccessful);
            Assert.Null(response.Response);
            // The failed connection is logged once as an error, and Response stays null.
            Assert.Single(logger.Errors);
        }

        private static HttpApi NewApi(string baseUrl, RenewToken renewToken)
        {
            return new HttpApi(baseUrl, new JsonSerializer(), new Logger(), renewToken, new Internet(), new StatusChecker());
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free loopback port; the listener is stopped so
        /// the port can be used by the caller.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Answers every request with the same status and body, and keeps what it was sent.
        /// </summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// Each Server instance gets its own fresh port, so the tests do not share a listener.
            /// </summary>
            public string BaseUrl { get; } = $"http://127.0.0.1:{FreePort()}/rest/v1/";
            public List<NameValueCollection> Headers { get; } = new List<NameValueCollection>();
            public List<string> Paths { get; } = new List<string>();
            public List<string> Bodies { get; } = new List<string>();

            public Server(string body, HttpStatusCode status = HttpStatusCode.OK)
            {
                // HttpListener only accepts prefixes that end in "/", which the base URL does.
                _listener.Prefixes.Add(BaseUrl);
                _listener.Start();
                // Requests are served one at a time on a background loop; once Dispose closes the
                // listener, the pending GetContextAsync throws and the loop ends.
                Task.Run(async () =>
                {
                    while (true)
                    {
                        var context = await _listener.GetContextAsync();
                        // The request is recorded before the response is written, so after the
                        // client's await returns, its entry is already in the lists.
                        Headers.Add(context.Request.Headers);
                        Paths.Add(context.Request.Url.AbsolutePath);
                        // The whole request body is read; a GET with no body adds an empty string,
                        // which keeps Bodies aligned with Paths and Headers.
                        Bodies.Add(new System.IO.StreamReader(context.Request.InputStream).ReadToEnd());
                        context.Response.StatusCode = (int)status;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                        // Closing the response sends it and ends that exchange, which lets the
                        // client's await complete.
                        context.Response.Close();
                    }
                });
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }

        private sealed class RenewToken : IRenewToken
        {
            /// <summary>
            /// Counts calls so a test can check how many renewals a response caused.
            /// </summary>
            public int Runs { get; private set; }

            public Task<bool> RunProccess()
            {
                Runs++;
                // Renewal always reports failure.
                return Task.FromResult(false);
            }
        }

        private sealed class Internet : IInternet
        {
            /// <summary>
            /// Always reports a connection, so requests are always attempted and a failure can only
            /// come from the socket itself.
            /// </summary>
            public bool IsConnected(string url) => true;
        }

        private sealed class StatusChecker : IHttpStatusChecker
        {
            public void CheckHttpStatus(string url, HttpStatusCode status)
            {
            }
        }

        private sealed class Logger : ILoggerClass
        {
            public List<string> Errors { get; } = new List<string>();

            /// <summary>
            /// Only error texts are kept; the caller details are ignored.
            /// </summary>
            public void LogError(string logText, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) => Errors.Add(logText);

            public void LogInfo(string logText, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
            {
            }

            /// <summary>
            /// Returns the same list object that holds the errors, not a copy.
            /// </summary>
            public List<string> GetLogList() => Errors;
        }
    }
}
