/*
 * Builds the app's shared services once: a serializer, local storage and a logger first, then the
 * HTTP layer and the API client on top of them. The API base URL starts as the default address.
 * Test mode switches it to the test address, and the MELLENO_API_URL environment variable replaces
 * either one whenever it is set.
 */
using Melleno.Logic.Api.Implementations;
using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Helpers.Implementations;
using Melleno.Logic.Helpers.Interfaces;
using System;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class DependencyContainer
    {
        private const string ApiUrl = "https://api.example/rest/v1/";
        private const string TestApiUrl = "https://api-test.example/rest/v1/";

        private string apiUrl = ApiUrl;


        private readonly ISerializer _serializer;
        private readonly IHttpApi _httpApi;
        private readonly IRenewToken _renewToken;
        private readonly IHttpStatusChecker _httpStatusChecker;
        private readonly IInternet _internet;

        public ILoggerClass LoggerClass { get; }

        public IGalralorApiClient Client { get; }

        public LocalStorage LocalStorage { get; }

        public DependencyContainer(INavigation navigation, bool isInTestMode = false)
        {
            // HttpStatusChecker and Internet, created below with this container, log through its
            // LoggerClass, so the logger is assigned before they are built.
            _serializer = new Implementations.JsonSerializer();
            LocalStorage = new LocalStorage();
            LoggerClass = new Implementations.LoggerClass();
            if (isInTestMode)
            {
                apiUrl = TestApiUrl;
            }
            apiUrl = Environment.GetEnvironmentVariable("MELLENO_API_URL") ?? apiUrl;
            _renewToken = new RenewToken(this, navigation);
            _httpStatusChecker = new HttpStatusChecker(this);
            _internet = new Internet(this);
            _httpApi = new HttpApi(apiUrl, _serializer, LoggerClass, _renewToken, _internet, _httpStatusChecker);
            _httpApi.UserNotAuthorized += _httpApi_UserNotAuthorized;

            var platform = Device.RuntimePlatform;
            int appType = 1;
            // The identifier is created and persisted on first use, so the client sends the same
            // value on every launch.
            var deviceId = new DeviceId().GetId();


            Client = new GalralorApiClient(apiUrl, _httpApi, platform, appType, deviceId);
            
        }

        private void _httpApi_UserNotAuthorized(object sender, EventArgs e)
        {
        }
    }
}
