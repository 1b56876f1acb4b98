/*
 * Builds relative request paths and query strings for a REST backend and sends them through the
 * injected IHttpApi, while keeping session state between calls: a bearer token and a set of device
 * usage-log values. Login or LoginAndRights first put a Basic header built from the credentials on
 * _api and read the token from the reply. They then replace that header with a Bearer header, and
 * the private ...WithToken helpers rebuild that header from _token before each request. Nearly
 * every call carries the same usage-log fields, either as query pairs from AddUserLogToParamlist
 * or as properties copied onto the request body. Several methods send nothing and instead return a
 * UrlResponse holding an absolute URL, a base URL and the current token for the caller to load.
 * This class never resets the header it puts on _api, so calls that skip the helpers leave the
 * last header in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Xamarin.Essentials;

namespace Melleno.Logic.Api.Implementations
{
    public class GalralorApiClient : IGalralorApiClient
    {
        /// <summary>
        /// After the constructor this always ends with "/", so the path constants can be appended
        /// with no separator. Only the UrlResponse builders read it; requests through _api pass
        /// just the relative path.
        /// </summary>
        private readonly string _baseUrl;
        private readonly IHttpApi _api;
        private readonly int _appType;
        private readonly string _deviceId;
        /// <summary>
        /// Set once in the constructor. Its enum member name is what goes out as the os value in
        /// queries and request bodies.
        /// </summary>
        private readonly Os _os;
        /// <summary>
        /// Read once from DeviceInfo at construction and reused unchanged for every later call.
        /// </summary>
        private string _os_version;
        /// <summary>
        /// Null until a login stores one. Login stores "" when the reply has no token, and Logout
        /// sets it back to null only on success. GetMessages and the purchase methods choose their
        /// path by testing this for null or "".
        /// </summary>
        private string _token;
        /// <summary>
        /// "0" acts as a marker meaning the display has not been read yet; GetResolution keeps
        /// retrying while the width is still "0".
        /// </summary>
        private string screen_resolution_x = "0";
        private string screen_resolution_y = "0";

        /// <summary>
        /// The platform must match exactly, because string.Equals is an ordinal, case-sensitive
        /// comparison. "iOS" gives Os.ios, while "ios", "Windows" or any other value falls back to
        /// Os.android. A null baseUrl or platform throws here.
        /// </summary>
        public GalralorApiClient(string baseUrl, IHttpApi api, string platform, int appType, string deviceId)
        {
            _baseUrl = baseUrl;
            // For example, a base of "host/api" becomes "host/api/", and "host/api/" stays as it
            // is.
            if (!_baseUrl.EndsWith("/"))
            {
                _baseUrl += "/";
            }
            _api = api;
            _appType = appType;
            _deviceId = deviceId;

            _os = Os.android;
			if (platform.Equals("Android"))
			{
				_os = Os.android;
			}
			else if (platform.Equals("iOS"))
			{
				_os = Os.ios;
			}

			_os_version = DeviceInfo.VersionString;

            // Tries to cache the resolution early. If the display is not available yet, later
            // calls retry through AddUserLogToParamlist and the POST builders.
            GetResolution();
        }

        /// <summary>
        /// Reads the main display's width and height once, and only while the width is still "0".
        /// Any exception is swallowed, so both values stay "0" and the next call tries again. Once
        /// they are read, the values are never refreshed, even after a rotation.
        /// </summary>
        private void GetResolution()
        {
            try
            {
                if (screen_resolution_x == "0")
                {
                    screen_resolution_x = DeviceDisplay.MainDisplayInfo.Width.ToString();
                    screen_resolution_y = DeviceDisplay.MainDisplayInfo.Height.ToString();
                }
            }
            catch (Exception) { }
        }

		#region Constants

		/// <summary>
		/// Each constant is a path relative to _baseUrl. GetAvailableProductsByCompanyUrl and
		/// PurchaseProductUrl are the same path: the first is used with GET and the second with
		/// POST.
		/// </summary>
		private const string LoginUrl = "login";
        private const string LogoutUrl = "logout";
        private const string RightsUrl = "melleno/rights";
        private const string UserProfileUrl = "userprofile";
        private const string RequestingOfferUrl = "requestingoffer";
        private const string LostPasswordUrl = "lostpassword";
        private const string MessagesUrl = "melleno/messages";
        private const string UpdateTimeUrl = "melleno/updatetime";
        private const string LoginAndRightsUrl1 = "login?cegtarrights";
        private const string LoginAndRightsUrl2 = "melleno/loginandrights";
        private const string LightUrl = "melleno/light";
        private const string BrowsingHistoryUrl = "melleno/browsinghistory";
        private const string FavoritesUrl = "melleno/favourites";
        private const string WatchListUrl = "melleno/watchlist";
        private const string PersonListUrl = "melleno/personlist";
        private const string QuickSearchUrl = "melleno/gyorskereses";
        private const string BalanceListUrl = "melleno/balancelist";
        private const string BalanceFileUrl = "melleno/balancefile";
        private const string CompanyRegisterUrl = "melleno/companyregister";
        private const string AnalysisUrl = "melleno/analysis";
        private const string FirmAuditUrl = "melleno/firmaudit";
        private const string ReportUrl = "melleno/report";
        private const string ContactNetworkUrl = "melleno/contactnetwork";
        private const string TimelineUrl = "melleno/timeline";
        private const string ContactFormUrl = "melleno/contactform";
        private const string HistoryUrl = "melleno/history";
        private const string IncorporationUrl = "melleno/incorporation";
        private const string GraphsUrl = "melleno/graphs";
        private const string ContactFormLightUrl = "melleno/contactformlight";

        private const string PurchaseNewRegistrationUrl = "melleno/purchasenewregistration";
        private const string PurchaseLoginUrl = "melleno/purchaselogin";
        private const string PurchaseOneTimePasswordUrl = "melleno/purchaseonetimepassword";
        private const string PurchaseChangePasswordUrl = "melleno/purchasechangepassword";
        private const string PurchaseRegisterOtpPasswordUrl = "melleno/purchasenewregistrationotp";
        private const string GetAvailableProductsByCompanyUrl = "melleno/purchaseproduct";
        private const string GetPurchasedProductsUrl = "melleno/purchase";
        private const string PurchaseProductUrl = "melleno/purchaseproduct";
        private const string PurchaseDocumentUrl = "melleno/purchasedocument";


        #endregion

        /// <summary>
        /// Hands the enum member's name to _api as the Accept-Language value. A member's name is
        /// sent as written, not as a culture code.
        /// </summary>
        public void SetLanguage(DisplayLanguage language)
        {
            _api.SetLanguageHeader("Accept-Language", language.ToString());
        }

        /// <summary>
        /// The Basic header must be set before the GET so the login request carries the
        /// credentials. The request waits on .Result instead of await, so the method finishes
        /// before it returns its task.
        /// </summary>
        public async Task<ApiResponse<LoginResponse>> Login(string userName, string password)
        {
            var authHeader = GetBasicAuthHeader(userName, password);
            _api.SetAuthenticationHeaderValue(authHeader);
            var userLogParams = CreateUserLogParamlist();
            var url = $"{LoginUrl}?{userLogParams}";

            var login = _api.Get<LoginResponse>(url).Result;
            // _token becomes the reply's token. GetValueOrDefault is given an empty LoginResponse
            // and "" as fallbacks, so _token ends up as a string rather than null even when the
            // reply has no body.
            _token = login.Response.GetValueOrDefault(x => x, new LoginResponse()).token.GetValueOrDefault(x => x, "");

            var tokenHeader = GetTokenHeader();
            // The Bearer header replaces the Basic one even when login failed. In that case it
            // carries whatever token was stored just above.
            _api.SetAuthenticationHeaderValue(tokenHeader);

            return login;
        }

        /// <summary>
        /// Sends the logout with the current token. A failed or null reply keeps _token, so later
        /// calls go on using it. The Bearer header on _api is left as it is either way.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> Logout()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{LogoutUrl}?{userLogParams}";

            var logout = await ApiGetWithToken<BaseResponse>(url);
            if (logout != null && logout.WasSuccessful)
            {
                _token = null;
            }

            return logout;
        }

        /// <summary>
        /// The log pairs are the whole query string here. For example, the URL is
        /// "melleno/rights?source=mobilapp&amp;version=...&amp;deviceid=...".
        /// </summary>
        public async Task<ApiResponse<List<Rights>>> Rights()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{RightsUrl}?{userLogParams}";

            return await ApiGetWithToken<List<Rights>>(url);
        }

        public async Task<ApiResponse<UserProfileResponse>> UserProfile()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{UserProfileUrl}?{userLogParams}";

            return await ApiGetWithToken<UserProfileResponse>(url);
        }

        /// <summary>
        /// Refreshes the resolution first, then overwrites the log fields on the caller's own
        /// request object, so the caller sees them changed after the call. The body is posted with
        /// the Bearer header even if no login has happened yet.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> RequestingOffer(RequestingOfferRequest request)
        {
            GetResolution();
            request.source = "mobilapp";
            request.version = Constants.AppVersion;
            request.os = _os.ToString();
            request.os_version = _os_version;
            request.screen_resolution_x = screen_resolution_x;
            request.screen_resolution_y = screen_resolution_y;
            request.deviceid = _deviceId;

            return await ApiPostWithToken<BaseResponse, RequestingOfferRequest>(RequestingOfferUrl, request);
        }

        /// <summary>
        /// Follows the same pattern as RequestingOffer: the caller's request is modified in place,
        /// then posted with the current token header.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> LostPassword(LostPasswordRequest request)
        {
            GetResolution();
            request.source = "mobilapp";
            request.version = Constants.AppVersion;
            request.os = _os.ToString();
            request.os_version = _os_version;
            request.screen_resolution_x = screen_resolution_x;
            request.screen_resolution_y = screen_resolution_y;
            request.deviceid = _deviceId;

            return await ApiPostWithToken<BaseResponse, LostPasswordRequest>(LostPasswordUrl, request);
        }

        /// <summary>
        /// Zero or negative numeric filters are left out, so 0 means "no filter". mindate is added
        /// as given, without escaping. type is always sent, comma-joined; for example, type {1, 2}
        /// gives "type=1,2".
        /// </summary>
        public async Task<ApiResponse<IEnumerable<MessagesResponse>>> GetMessages(MessagesRequest request)
        {
            var paramList = new List<string>();
            if (!string.IsNullOrWhiteSpace(request.mindate))
            {
                paramList.Add($"mindate={request.mindate}");
            }

            if (request.id > 0)
            {
                paramList.Add($"id={request.id}");
            }

            if (request.startindex > 0)
            {
                paramList.Add($"startindex={request.startindex}");
            }

            if (request.minid > 0)
            {
                paramList.Add($"minid={request.minid}");
            }

            if (request.maxcount > 0)
            {
                paramList.Add($"maxcount={request.maxcount}");
            }

            paramList.Add($"type={string.Join(",", request.type)}");

            // The log pairs go after the filters, giving for example
            // "melleno/messages?id=5&type=1&source=mobilapp&...".
            AddUserLogToParamlist(paramList);

            var paramString = string.Join("&", paramList);
            var url = $"{MessagesUrl}?{paramString}";

            // Before any login the request skips the token helper, so _api sends whatever
            // authentication header it last held.
            if (_token == null)
            {
                return await _api.Get<IEnumerable<MessagesResponse>>(url);
            }

            return await ApiGetWithToken<IEnumerable<MessagesResponse>>(url);
        }

        /// <summary>
        /// The id becomes a path segment, as in "melleno/messages/7?source=...". No header is set
        /// here, so the current one on _api is used.
        /// </summary>
        public async Task<ApiResponse<string>> GetMessage(int id)
        {
            var url = $"{MessagesUrl}/{id}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await _api.Get<string>(url);
        }

        public async Task<ApiResponse<UpdateTimeResponse>> UpdateTime()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{UpdateTimeUrl}?{userLogParams}";

            return await ApiGetWithToken<UpdateTimeResponse>(url);
        }

        /// <summary>
        /// Unlike Login, this awaits the request. It replaces _token only when the reply, its body
        /// and its token are all non-null, so a failed attempt keeps any earlier token.
        /// </summary>
        public async Task<ApiResponse<LoginAndRightsResponse>> LoginAndRights(string userName, string password)
        {
            var authHeader = GetBasicAuthHeader(userName, password);
            _api.SetAuthenticationHeaderValue(authHeader);
            var userLogParams = CreateUserLogParamlist();
            var url = $"{LoginAndRightsUrl2}?{userLogParams}";

            var loginandrights = await _api.Get<LoginAndRightsResponse>(url);
            if (loginandrights != null && loginandrights.Response != null && loginandrights.Response.token != null)
            {
                _token = loginandrights.Response.token;
            }

            var tokenHeader = GetTokenHeader();
            // The Bearer header is set whether or not a new token arrived. With no earlier login
            // it carries a null token.
            _api.SetAuthenticationHeaderValue(tokenHeader);

            return loginandrights;
        }

        /// <summary>
        /// Paging values are sent only when above 0. Text filters are added only when they hold
        /// non-blank text, and are escaped with Uri.EscapeDataString; for example, the name "A
        /// &amp; B" becomes "A%20%26%20B".
        /// </summary>
        public async Task<ApiResponse<SearchResponse>> Light(LightRequest request)
        {
            var paramList = new List<string>();
            if (request.startindex > 0)
            {
                paramList.Add($"startindex={request.startindex}");
            }

            if (request.maxcount > 0)
            {
                paramList.Add($"maxcount={request.maxcount}");
            }

            if (!string.IsNullOrWhiteSpace(request.regnum))
            {
                paramList.Add($"regnum={Uri.EscapeDataString(request.regnum)}");
            }

            if (!string.IsNullOrWhiteSpace(request.taxnum))
            {
                paramList.Add($"taxnum={Uri.EscapeDataString(request.taxnum)}");
            }

            if (!string.IsNullOrWhiteSpace(request.name))
            {
                paramList.Add($"name={Uri.EscapeDataString(request.name)}");
            }

            if (!string.IsNullOrWhiteSpace(request.headquarters))
            {
                paramList.Add($"headquarters={Uri.EscapeDataString(request.headquarters)}");
            }

            // These three flags are always sent, in their default ToString form, whatever their
            // value.
            paramList.Add($"onlyvalid={request.onlyvalid}");
            paramList.Add($"all_economic_forms={request.all_economic_forms}");
            paramList.Add($"also_ceased_companies={request.also_ceased_companies}");

            AddUserLogToParamlist(paramList);

            var paramString = string.Join("&", paramList);
            var url = $"{LightUrl}?{paramString}";

            return await ApiGetWithToken<SearchResponse>(url);
        }

        /// <summary>
        /// Fetches one firm by putting firmId in the path unescaped, as in
        /// "melleno/light/42?source=...". Only the log pairs make up the query.
        /// </summary>
        public async Task<ApiResponse<LightOnlyOneResponse>> Light(string firmId)
        {
            var paramList = new List<string>();
            AddUserLogToParamlist(paramList);

            var paramString = string.Join("&", paramList);
            var url = $"{LightUrl}/{firmId}?{paramString}";

            return await ApiGetWithToken<LightOnlyOneResponse>(url);
        }

        public async Task<ApiResponse<BrowsingHistoryResponse>> GetBrowsingHistory()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{BrowsingHistoryUrl}?{userLogParams}";

            return await ApiGetWithToken<BrowsingHistoryResponse>(url);
        }

        /// <summary>
        /// Favourites and the watch list both come back as FavouritesResponse.
        /// </summary>
        public async Task<ApiResponse<FavouritesResponse>> GetFavorites()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{FavoritesUrl}?{userLogParams}";

            return await ApiGetWithToken<FavouritesResponse>(url);
        }

        /// <summary>
        /// Asks about one firm by its id in the path. The watch-list check IsOnWatchList uses the
        /// same response type.
        /// </summary>
        public async Task<ApiResponse<IsFavouriteResponse>> IsFavorite(string firmId)
        {
            var url = $"{FavoritesUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<IsFavouriteResponse>(url);
        }

        /// <summary>
        /// Adding is a POST of a body to the collection path. Removing is a DELETE on the item
        /// path, with the log values in the query instead of a body.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> AddToFavorites(string firmId)
        {
            GetResolution();
            var request = new AddToFavouritesRequest
            {
                CID = firmId,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };

            // The firm id goes in the body as CID, not in the path, so the URL is just
            // "melleno/favourites".
            return await ApiPostWithToken<BaseResponse, AddToFavouritesRequest>(FavoritesUrl, request);
        }

        public async Task<ApiResponse<BaseResponse>> DeleteFromFavorites(string firmId)
        {
            var url = $"{FavoritesUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiDeleteWithToken<BaseResponse>(url);
        }

        public async Task<ApiResponse<FavouritesResponse>> GetWatchList()
        {
            var userLogParams = CreateUserLogParamlist();
            var url = $"{WatchListUrl}?{userLogParams}";

            return await ApiGetWithToken<FavouritesResponse>(url);
        }

        public async Task<ApiResponse<IsFavouriteResponse>> IsOnWatchList(string firmId)
        {
            var url = $"{WatchListUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<IsFavouriteResponse>(url);
        }

        /// <summary>
        /// Posts the same AddToFavouritesRequest shape as favourites, but to the watch-list path.
        /// The resolution fields carry whatever values are cached.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> AddToWatchList(string firmId)
        {
            var request = new AddToFavouritesRequest
            {
                CID = firmId,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };

            return await ApiPostWithToken<BaseResponse, AddToFavouritesRequest>(WatchListUrl, request);
        }

        /// <summary>
        /// Mirrors DeleteFromFavorites: a DELETE on "melleno/watchlist/{firmId}" plus the log
        /// pairs.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> DeleteFromWatchList(string firmId)
        {
            var url = $"{WatchListUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiDeleteWithToken<BaseResponse>(url);
        }

        /// <summary>
        /// Stamps the log fields onto the caller's request, then turns the whole object, log fields
        /// included, into the query string with UrlHelper.GetQueryString. It does not refresh the
        /// resolution first.
        /// </summary>
        public async Task<ApiResponse<PersonListResponse>> PersonList(PersonListRequest request)
        {
            request.source = "mobilapp";
            request.version = Constants.AppVersion;
            request.os = _os.ToString();
            request.os_version = _os_version;
            request.screen_resolution_x = screen_resolution_x;
            request.screen_resolution_y = screen_resolution_y;
            request.deviceid = _deviceId;

            var queryString = UrlHelper.GetQueryString(request);
            return await ApiGetWithToken<PersonListResponse>($"{PersonListUrl}?{queryString}");
        }

        /// <summary>
        /// Uses the same approach as PersonList: the request is modified in place, serialised into
        /// the query, and sent with the Bearer header.
        /// </summary>
        public async Task<ApiResponse<SearchResponse>> QuickSearch(QuickSearchRequest request)
        {
            request.source = "mobilapp";
            request.version = Constants.AppVersion;
            request.os = _os.ToString();
            request.os_version = _os_version;
            request.screen_resolution_x = screen_resolution_x;
            request.screen_resolution_y = screen_resolution_y;
            request.deviceid = _deviceId;

            var queryString = UrlHelper.GetQueryString(request);
            return await ApiGetWithToken<SearchResponse>($"{QuickSearchUrl}?{queryString}");
        }

        /// <summary>
        /// firmId is inserted into the path as given, so it must already be safe for a URL.
        /// </summary>
        public async Task<ApiResponse<BalancelistResponse>> GetBalanceList(string firmId)
        {
            var url = $"{BalanceListUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<BalancelistResponse>(url);
        }

        public async Task<ApiResponse<FileResponse>> GetBalanceFile(string cid, string balanceId, string date)
        {
            // An example with cid 1, balance 2 and date d gives "melleno/balancefile/1/2/d?...",
            // three positional path segments.
            var url = $"{BalanceFileUrl}/{cid}/{balanceId}/{date}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<FileResponse>(url);
        }

        /// <summary>
        /// Returns the register data for a firm. The overload below fetches one document file
        /// instead.
        /// </summary>
        public async Task<ApiResponse<CompanyRegisterResponse>> GetCompanyRegister(string firmId)
        {
            var url = $"{CompanyRegisterUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<CompanyRegisterResponse>(url);
        }

        /// <summary>
        /// The enum name comes before the document id. For example, type X and document 7 give
        /// "melleno/companyregister/X/7?source=...".
        /// </summary>
        public async Task<ApiResponse<FileResponse>> GetCompanyRegister(string documentId, CompanyRegisterType registerType)
        {
            var url = $"{CompanyRegisterUrl}/{registerType}/{documentId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<FileResponse>(url);
        }

        /// <summary>
        /// Sends no request. It returns an absolute document URL without log pairs, plus the
        /// current token, which the caller must attach itself.
        /// </summary>
        public UrlResponse GetCompanyRegisterUrl(string documentId, CompanyRegisterType registerType)
        {
            var fullUrl = $"{_baseUrl}{CompanyRegisterUrl}/{registerType}/{documentId}";
            var baseUrl = _baseUrl + "melleno/contactnetwork/";
			var webUrlResponse = new UrlResponse
            {
                Url = fullUrl,
                BaseUrl = baseUrl,
                Token = _token,
            };

			return webUrlResponse;
        }

        /// <summary>
        /// Follows the same single-firm GET pattern as GetCompanyRegister(firmId), with only the
        /// path and response type changed.
        /// </summary>
        public async Task<ApiResponse<AnalysisResponse>> GetAnalysis(string firmId)
        {
            var url = $"{AnalysisUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<AnalysisResponse>(url);
        }

        public async Task<ApiResponse<FirmAuditResponse>> GetFirmAudit(string firmId)
        {
            var url = $"{FirmAuditUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<FirmAuditResponse>(url);
        }

        /// <summary>
        /// Uses the same firm-id path plus log pairs, sent with the Bearer header rebuilt from
        /// _token.
        /// </summary>
        public async Task<ApiResponse<ReportResponse>> GetReport(string firmId)
        {
            var url = $"{ReportUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";


			return await ApiGetWithToken<ReportResponse>(url);
        }

        /// <summary>
        /// Builds a URL for the caller to load rather than calling the API. verticalcutratio is
        /// sent only when above 0, and date only when it is non-blank. Every other option is sent
        /// each time in its ToString form.
        /// </summary>
        public UrlResponse GetContactNetworkUrl(ContactNetworkRequest request)
        {
            var paramList = new List<string>();

            if (request.verticalcutratio > 0)
            {
                paramList.Add($"verticalcutratio={request.verticalcutratio}");
            }

            paramList.Add($"imagemap={request.imagemap}");
            paramList.Add($"links={request.links}");
            paramList.Add($"year={request.year}");
            paramList.Add($"predsucc={request.predsucc}");
            paramList.Add($"manager={request.manager}");
            paramList.Add($"owner={request.owner}");
            paramList.Add($"validity={request.validity}");
            paramList.Add($"onlyoperating={request.onlyoperating}");
            paramList.Add($"clientinfo={request.clientinfo}");
            paramList.Add($"addressconnections={request.addressconnections}");
            paramList.Add($"vt={request.vt}");
            paramList.Add($"incompleteaddresses={request.incompleteaddresses}");
            paramList.Add($"dismissover={request.dismissover}");
            paramList.Add($"omitaddressconnectionsover={request.omitaddressconnectionsover}");

            if (!string.IsNullOrWhiteSpace(request.date))
            {
                paramList.Add($"date={request.date}");
            }

            AddUserLogToParamlist(paramList);
            var paramString = string.Join("&", paramList);

			// The slash before "?" is part of the URL, e.g.
			// ".../melleno/contactnetwork/42/?imagemap=...".
			var fullUrl = $"{_baseUrl}{ContactNetworkUrl}/{request.cid}/?{paramString}";

            // The base is the firm's own folder; for example, cid 42 gives
            // ".../melleno/contactnetwork/42/".
            var baseUrl = _baseUrl + "melleno/contactnetwork/" + request.cid + "/";

            var webUrlResponse = new UrlResponse
            {
                Url = fullUrl,
                BaseUrl = baseUrl,
                Token = _token,
            };

            return webUrlResponse;
        }

        /// <summary>
        /// startdate and enddate are always sent, even if empty. fields is left out when it is null
        /// or empty, and is otherwise comma-joined; for example, ["a","b"] gives "fields=a,b".
        /// </summary>
        public UrlResponse GetTimelineUrl(TimelineRequest request)
        {
            var paramList = new List<string>();
            if (request.verticalcutratio > 0)
            {
                paramList.Add($"verticalcutratio={request.verticalcutratio}");
            }

            paramList.Add($"imagemap={request.imagemap}");
            paramList.Add($"startdate={request.startdate}");
            paramList.Add($"enddate={request.enddate}");

            if (request.fields != null && request.fields.Count > 0)
            {
                paramList.Add($"fields={string.Join(",", request.fields)}");
            }

            paramList.Add($"positive={request.positive}");
            paramList.Add($"negative={request.negative}");
            paramList.Add($"finance={request.finance}");
            paramList.Add($"ownership={request.ownership}");

            AddUserLogToParamlist(paramList);
            var paramString = string.Join("&", paramList);

			// Follows the same layout as the contact network: a slash after the cid, before "?".
			var fullUrl = $"{_baseUrl}{TimelineUrl}/{request.cid}/?{paramString}";
			var baseUrl = _baseUrl + "melleno/timeline/" + request.cid + "/";

			var webUrlResponse = new UrlResponse
            {
                Url = fullUrl,
                BaseUrl = baseUrl,
                Token = _token,
            };

            return webUrlResponse;
        }

        /// <summary>
        /// The graph type is a path segment after the cid, as in
        /// ".../melleno/graphs/42/T/?source=...". The base URL stops at the cid.
        /// </summary>
        public UrlResponse GetGraphsUrl(GraphsRequest request)
        {
            var userLogParams = CreateUserLogParamlist();

            var fullUrl = $"{_baseUrl}{GraphsUrl}/{request.cid}/{request.type}/?{userLogParams}";
			var baseUrl = _baseUrl + "melleno/graphs/" + request.cid + "/";

			var webUrlResponse = new UrlResponse
            {
                Url = fullUrl,
                BaseUrl = baseUrl,
                Token = _token,
            };

            return webUrlResponse;
        }

        /// <summary>
        /// Takes the same single-firm GET shape as the other firm lookups. The light variant
        /// GetContactFormLight uses its own path and response type.
        /// </summary>
        public async Task<ApiResponse<ContactFormResponse>> GetContactForm(string firmId)
        {
            var url = $"{ContactFormUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiGetWithToken<ContactFormResponse>(url);
        }

        /// <summary>
        /// Values are path segments joined with "/" rather than query pairs, so their order is
        /// their meaning. A null firmId becomes an empty segment, giving "melleno/history/?...". If
        /// fromDate is null but toDate is set, the to date takes the second position.
        /// </summary>
        public async Task<ApiResponse<HistoryResponse>> History(HistoryRequest request)
        {
            var paramList = new List<string>();

            paramList.Add($"{request.firmId ?? ""}");

            if (request.fromDate != null)
            {
                // In a .NET date format "." is a literal, so the output reads like "2023.01.31"
                // whatever the culture's date separator is.
                paramList.Add($"{request.fromDate.Value.ToString("yyyy.MM.dd")}");
            }

            if (request.toDate != null)
            {
                paramList.Add($"{request.toDate.Value.ToString("yyyy.MM.dd")}");
            }

            if (request.orderBy != null)
            {
                paramList.Add($"{request.orderBy.ToString()}");
            }

            var userLogParams = CreateUserLogParamlist();

            var paramString = string.Join("/", paramList);
            // An example with firm 123 and both dates set gives
            // "melleno/history/123/2023.01.01/2023.12.31?source=mobilapp&...".
            var url = $"{HistoryUrl}/{paramString}?{userLogParams}";

            return await ApiGetWithToken<HistoryResponse>(url);
        }

        /// <summary>
        /// Builds the same positional path as History, with the same null handling and date format,
        /// but sends it to the incorporation path. The reply is still a HistoryResponse.
        /// </summary>
        public async Task<ApiResponse<HistoryResponse>> Incorporation(HistoryRequest request)
        {
            var paramList = new List<string>();

            paramList.Add($"{request.firmId ?? ""}");

            if (request.fromDate != null)
            {
                paramList.Add($"{request.fromDate.Value.ToString("yyyy.MM.dd")}");
            }

            if (request.toDate != null)
            {
                paramList.Add($"{request.toDate.Value.ToString("yyyy.MM.dd")}");
            }

            if (request.orderBy != null)
            {
                paramList.Add($"{request.orderBy.ToString()}");
            }

            var userLogParams = CreateUserLogParamlist();

            var paramString = string.Join("/", paramList);
            var url = $"{IncorporationUrl}/{paramString}?{userLogParams}";

            return await ApiGetWithToken<HistoryResponse>(url);
        }

        /// <summary>
        /// Marks a message as accepted with a PATCH whose body sets accepted to true. The message
        /// id goes in the path and the log values go in the query.
        /// </summary>
        public async Task<ApiResponse<BaseResponse>> AcceptMessage(int messageId)
        {
            var url = $"{MessagesUrl}/{messageId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
            return await ApiPatchWithToken<BaseResponse, AcceptMessageRequest>(url, new AcceptMessageRequest { accepted = true});
        }

        public async Task<ApiResponse<ContactFormLightResponse>> GetContactFormLight(string firmId)
        {
            var url = $"{ContactFormLightUrl}/{firmId}";
            var userLogParams = CreateUserLogParamlist();

            url = $"{url}?{userLogParams}";
			return await ApiGetWithToken<ContactFormLightResponse>(url);
        }

        /// <summary>
        /// Copies only email, password and type into a new request, so the caller's object is left
        /// unchanged. It posts without setting a header, so _api keeps whatever header it last
        /// held.
        /// </summary>
        public async Task<ApiResponse<PurchaseNewRegistrationResponse>> PurchaseNewRegistration(PurchaseNewRegistrationRequest request)
        {
			var request2 = new PurchaseNewRegistrationRequest
            {
                email = request.email,
                password = request.password,
				type = request.type,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };
			return await ApiPostWithoutToken<PurchaseNewRegistrationResponse, PurchaseNewRegistrationRequest>(PurchaseNewRegistrationUrl, request2);
        }

        /// <summary>
        /// Builds the Basic header inline, the same way GetBasicAuthHeader does, and leaves it set
        /// on _api. No token is read from the reply, and _token is not changed.
        /// </summary>
        public async Task<ApiResponse<PurchaseLoginResponse>> PurchaseLogin(PurchaseLoginRequest request)
        {
			var authString = request.email + ":" + request.password;
			var authByte = System.Text.Encoding.UTF8.GetBytes(authString);
            var authHeader = new AuthenticationHeaderValue("Basic", System.Convert.ToBase64String(authByte));
            _api.SetAuthenticationHeaderValue(authHeader);

			var paramList = new List<string>();
			// type is the first query pair, followed by the log pairs, as in
			// "melleno/purchaselogin?type=...&source=...".
			paramList.Add($"type={request.type}");

			AddUserLogToParamlist(paramList);
			var paramString = string.Join("&", paramList);
			var url = $"{PurchaseLoginUrl}?{paramString}";

			return await _api.Get<PurchaseLoginResponse>(url);
		}

        /// <summary>
        /// Only email is copied from the caller. The rest of the body is filled with this client's
        /// log values.
        /// </summary>
        public async Task<ApiResponse<PurchaseOneTimePasswordResponse>> PurchaseOneTimePassword(PurchaseOneTimePasswordRequest request)
        {
			var request2 = new PurchaseOneTimePasswordRequest
            {
                email = request.email,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };
			return await ApiPostWithoutToken<PurchaseOneTimePasswordResponse, PurchaseOneTimePasswordRequest>(PurchaseOneTimePasswordUrl, request2);
        }

        /// <summary>
        /// email, otp and newpassword are copied into a new body; the caller's request is left
        /// unchanged.
        /// </summary>
        public async Task<ApiResponse<PurchaseChangePasswordResponse>> PurchaseChangePassword(PurchaseChangePasswordRequest request)
        {
			var request2 = new PurchaseChangePasswordRequest
            {
                email = request.email,
				otp = request.otp,
				newpassword = request.newpassword,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };
			return await ApiPostWithoutToken<PurchaseChangePasswordResponse, PurchaseChangePasswordRequest>(PurchaseChangePasswordUrl, request2);
        }

        /// <summary>
        /// Copies email and otp. The reply is read as PurchaseChangePasswordResponse.
        /// </summary>
        public async Task<ApiResponse<PurchaseChangePasswordResponse>> PurchaseRegisterOtpPassword(PurchaseRegisterOtpPasswordRequest request)
        {
			var request2 = new PurchaseRegisterOtpPasswordRequest
            {
                email = request.email,
				otp = request.otp,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };
			return await ApiPostWithoutToken<PurchaseChangePasswordResponse, PurchaseRegisterOtpPasswordRequest>(PurchaseRegisterOtpPasswordUrl, request2);
        }

        /// <summary>
        /// The Bearer header is set only for a non-empty token. Otherwise the header on _api is
        /// left as it was, and the GET goes straight through _api.
        /// </summary>
        public async Task<ApiResponse<GetAvailableProductsByCompanyResponse>> GetAvailableProductsByCompany(GetAvailableProductsByCompanyRequest request)
        {
            if (_token != null && _token != "")
            {
                var tokenHeader = GetTokenHeader();
                _api.SetAuthenticationHeaderValue(tokenHeader);
            }

			var paramList = new List<string>();
			AddUserLogToParamlist(paramList);
			var paramString = string.Join("&", paramList);
			var url = $"{GetAvailableProductsByCompanyUrl}/{request.companyId}?{paramString}";

			return await _api.Get<GetAvailableProductsByCompanyResponse>(url);
        }

        /// <summary>
        /// Same query as GetPurchasedProductsByUser, except the company id is added as a path
        /// segment. username is not escaped.
        /// </summary>
        public async Task<ApiResponse<GetPurchasedProductsResponse>> GetPurchasedProductsByCompany(GetPurchasedProductsRequest request)
        {
            if (_token != null && _token != "")
            {
                var tokenHeader = GetTokenHeader();
                _api.SetAuthenticationHeaderValue(tokenHeader);
            }

			var paramList = new List<string>();
			paramList.Add($"username={request.username}");
			paramList.Add($"usertype={request.usertype}");
			AddUserLogToParamlist(paramList);
			var paramString = string.Join("&", paramList);
			var url = $"{GetPurchasedProductsUrl}/{request.companyId}?{paramString}";

			return await _api.Get<GetPurchasedProductsResponse>(url);
		}

        /// <summary>
        /// Calls the purchase path with no company segment, as in
        /// "melleno/purchase?username=...&amp;usertype=...&amp;source=...".
        /// </summary>
        public async Task<ApiResponse<GetPurchasedProductsResponse>> GetPurchasedProductsByUser(GetPurchasedProductsRequest request)
        {
            if (_token != null && _token != "")
            {
                var tokenHeader = GetTokenHeader();
                _api.SetAuthenticationHeaderValue(tokenHeader);
            }

			var paramList = new List<string>();
			paramList.Add($"username={request.username}");
			paramList.Add($"usertype={request.usertype}");
			AddUserLogToParamlist(paramList);
			var paramString = string.Join("&", paramList);
			var url = $"{GetPurchasedProductsUrl}?{paramString}";

			return await _api.Get<GetPurchasedProductsResponse>(url);
		}

		/// <summary>
		/// companyId is read from the caller's request for the path and is not copied into the
		/// body.
		/// </summary>
		public async Task<ApiResponse<PurchaseProductResponse>> PurchaseProduct(PurchaseProductRequest request)
        {
			var request2 = new PurchaseProductRequest
            {
				username = request.username,
				usertype = request.usertype,
				storeid = request.storeid,
                source = "mobilapp",
                version = Constants.AppVersion,
                os = _os.ToString(),
                os_version = _os_version,
                screen_resolution_x = screen_resolution_x,
                screen_resolution_y = screen_resolution_y,
                deviceid = _deviceId
            };

            // With a token the header is set here and again inside ApiPostWithToken. Without one,
            // the post goes out with whatever header _api already holds.
            if (_token != null && _token != "")
            {
                var tokenHeader = GetTokenHeader();
                _api.SetAuthenticationHeaderValue(tokenHeader);
				return await ApiPostWithToken<PurchaseProductResponse, PurchaseProductRequest>($"{PurchaseProductUrl}/{request.companyId}", request2);
            }

			return await ApiPostWithoutToken<PurchaseProductResponse, PurchaseProductRequest>($"{PurchaseProductUrl}/{request.companyId}", request2);
        }

		/// <summary>
		/// file_index is inserted into the path unescaped. The token branch rebuilds the Bearer
		/// header; the other branch sends through _api with its current header.
		/// </summary>
		public async Task<ApiResponse<FileResponse>> GetPurchasedDocument(int productId, string file_index)
        {
			var paramList = new List<string>();
            AddUserLogToParamlist(paramList);
			var paramString = string.Join("&", paramList);

			var url = $"{PurchaseDocumentUrl}/{productId}/{file_index}?{paramString}";

			if (_token != null && _token != "")
			{
				var tokenHeader = GetTokenHeader();
				_api.SetAuthenticationHeaderValue(tokenHeader);
				return await ApiGetWithToken<FileResponse>(url);
			}

			return await _api.Get<FileResponse>(url);
        }

        /// <summary>
        /// Has the same path as GetPurchasedDocument, but absolute and with a slash before "?". The
        /// token is returned for the caller to attach.
        /// </summary>
        public UrlResponse GetPurchasedDocumentUrl(int productId, string file_index)
        {
            var userLogParams = CreateUserLogParamlist();

            var fullUrl = $"{_baseUrl}{PurchaseDocumentUrl}/{productId}/{file_index}/?{userLogParams}";
            var baseUrl = _baseUrl + "melleno/purchasedocument/";

            var webUrlResponse = new UrlResponse
            {
                Url = fullUrl,
                BaseUrl = baseUrl,
                Token = _token,
            };

            return webUrlResponse;
        }

        /// <summary>
        /// Picks one of two fixed hosts depending on whether _baseUrl contains "apitest". A set
        /// MELLENO_ZOOM_URL environment variable replaces either host, and it must end with "/"
        /// because paths are appended directly to it.
        /// </summary>
        public UrlResponse GetZoomUrl(string username, string cid)
        {
			var baseUrl = _baseUrl;
			if (baseUrl.Contains("apitest"))
			{
				baseUrl = "https://api-test.companyinfo.example/";
			}
			else
			{
				baseUrl = "https://www.companyinfo.example/";
			}
			baseUrl = Environment.GetEnvironmentVariable("MELLENO_ZOOM_URL") ?? baseUrl;
			// The token and username are placed unescaped in the path; for example, username u and
			// cid 9 give "{host}mobilzoom/{token}/u/cegriport/9". A null token leaves an empty
			// segment: "mobilzoom//u/...".
			var webUrlResponse = new UrlResponse
            {
				Url = $"{baseUrl}mobilzoom/{_token}/{username}/cegriport/{cid}", 
				BaseUrl = $"{baseUrl}mobilzoom/",
                Token = _token,
            };
			return webUrlResponse;
        }
        #region Private methods

        /// <summary>
        /// The header is rebuilt from _token on every call, so a token stored by a login applies to
        /// the very next request. It is set before the request is started.
        /// </summary>
        private Task<ApiResponse<TReturn>> ApiGetWithToken<TReturn>(string url) where TReturn : class
        {
            var tokenHeader = GetTokenHeader();
            _api.SetAuthenticationHeaderValue(tokenHeader);
            return _api.Get<TReturn>(url);
        }

        private Task<ApiResponse<TReturn>> ApiPatchWithToken<TReturn, TData>(string url, TData patchData) where TReturn : class
        {
            var tokenHeader = GetTokenHeader();
            _api.SetAuthenticationHeaderValue(tokenHeader);

            return _api.Patch<TReturn, TData>(url, patchData);
        }

        private Task<ApiResponse<TReturn>> ApiPostWithToken<TReturn, TData>(string url, TData postData) where TReturn : class
        {
            var tokenHeader = GetTokenHeader();
            _api.SetAuthenticationHeaderValue(tokenHeader);

            return _api.Post<TReturn, TData>(url, postData);
        }

        /// <summary>
        /// Leaves the authentication header on _api untouched, so the request carries whatever was
        /// last set.
        /// </summary>
        private Task<ApiResponse<TReturn>> ApiPostWithoutToken<TReturn, TData>(string url, TData postData) where TReturn : class
        {
            return _api.Post<TReturn, TData>(url, postData);
        }

        private Task<ApiResponse<TReturn>> ApiDeleteWithToken<TReturn>(string url) where TReturn : class
        {
            var tokenHeader = GetTokenHeader();
            _api.SetAuthenticationHeaderValue(tokenHeader);

            return _api.Delete<TReturn>(url);
        }

        /// <summary>
        /// The credentials are encoded as UTF-8, so non-ASCII characters in the user name or
        /// password keep their original characters.
        /// </summary>
        private AuthenticationHeaderValue GetBasicAuthHeader(string userName, string password)
        {
            // For example, user "a" and password "b" give "a:b", which encodes to "Basic YTpi".
            // The server splits at the first colon, so a user name containing ":" would be read
            // differently.
            var usernameAndPassword = userName + ":" + password;
            var usernameAndPasswordBytes = Encoding.UTF8.GetBytes(usernameAndPassword);
            var authHeader = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(usernameAndPasswordBytes));
            return authHeader;
        }

        /// <summary>
        /// Wraps the current _token as a Bearer credential. A new object is built on each call, so
        /// it reflects any later change to the token.
        /// </summary>
        private AuthenticationHeaderValue GetTokenHeader()
        {
            var tokenHeader = new AuthenticationHeaderValue("Bearer", _token);
            return tokenHeader;
        }

        /// <summary>
        /// Returns the seven log pairs joined with "&amp;" and without a leading "?", as in
        /// "source=mobilapp&amp;version=...&amp;deviceid=...".
        /// </summary>
        private string CreateUserLogParamlist()
        {
            var paramlist = new List<string>();
            AddUserLogToParamlist(paramlist);
            return string.Join("&", paramlist);
        }

        /// <summary>
        /// Appends seven pairs to the end of the caller's list, which is why callers add their own
        /// parameters first. It refreshes the resolution before reading it. Values are not escaped;
        /// for example, Os.android is sent as "os=android".
        /// </summary>
        private void AddUserLogToParamlist(List<string> paramList)
        {
            GetResolution();

            paramList.Add($"source=mobilapp");
            paramList.Add($"version={Constants.AppVersion}");
            paramList.Add($"os={_os}");
            paramList.Add($"os_version={_os_version}");
            paramList.Add($"screen_resolution_x={screen_resolution_x}");
            paramList.Add($"screen_resolution_y={screen_resolution_y}");
            paramList.Add($"deviceid={_deviceId}");
        }
        #endregion
    }
}
