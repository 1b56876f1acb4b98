/*
 * Declares the app's operations against the remote API and the DisplayLanguage values it can be
 * set to. Every asynchronous member resolves to an ApiResponse<T>, so callers check WasSuccessful
 * and HttpStatusCode alongside Response, which can be null because T is a reference type. Members
 * returning UrlResponse are synchronous and give back a result object, not a task. Some operations
 * come in pairs over the same inputs: GetCompanyRegister and GetPurchasedDocument each have a task
 * version and a UrlResponse version with the same arguments.
 */
using Melleno.Models.ApiModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melleno.Logic.Api.Interfaces
{
    /// <summary>
    /// Member names are lowercase, so ToString() gives hu, en and de. Their numbers 0, 1 and 2 come
    /// from declaration order, so reordering the members changes them.
    /// </summary>
    public enum DisplayLanguage
    {
        hu,
        en,
        de
    }

    public interface IGalralorApiClient
    {
        void SetLanguage(DisplayLanguage language);
        Task<ApiResponse<LoginResponse>> Login(string userName, string password);
        Task<ApiResponse<BaseResponse>> Logout();
        Task<ApiResponse<List<Rights>>> Rights();
        Task<ApiResponse<UserProfileResponse>> UserProfile();
        Task<ApiResponse<BaseResponse>> RequestingOffer(RequestingOfferRequest request);
        Task<ApiResponse<BaseResponse>> LostPassword(LostPasswordRequest request);
        Task<ApiResponse<IEnumerable<MessagesResponse>>> GetMessages(MessagesRequest request);
        Task<ApiResponse<string>> GetMessage(int id);
        Task<ApiResponse<UpdateTimeResponse>> UpdateTime();
        /// <summary>
        /// LoginAndRights takes the same credentials as Login but resolves to a
        /// LoginAndRightsResponse, while Rights resolves to a list of the Rights enum.
        /// </summary>
        Task<ApiResponse<LoginAndRightsResponse>> LoginAndRights(string userName, string password);
        /// <summary>
        /// Light is overloaded: a LightRequest yields a SearchResponse, the same type QuickSearch
        /// returns, while a single firmId yields a LightOnlyOneResponse.
        /// </summary>
        Task<ApiResponse<SearchResponse>> Light(LightRequest request);
        Task<ApiResponse<LightOnlyOneResponse>> Light(string firmId);
        Task<ApiResponse<BrowsingHistoryResponse>> GetBrowsingHistory();
        /// <summary>
        /// Favorites and the watch list mirror each other: both lists come back as
        /// FavouritesResponse and both membership checks as IsFavouriteResponse, keyed by firmId.
        /// </summary>
        Task<ApiResponse<FavouritesResponse>> GetFavorites();
        Task<ApiResponse<IsFavouriteResponse>> IsFavorite(string firmId);
        Task<ApiResponse<BaseResponse>> AddToFavorites(string firmId);
        Task<ApiResponse<BaseResponse>> DeleteFromFavorites(string firmId);
        Task<ApiResponse<FavouritesResponse>> GetWatchList();
        Task<ApiResponse<IsFavouriteResponse>> IsOnWatchList(string firmId);
        Task<ApiResponse<BaseResponse>> AddToWatchList(string firmId);
        Task<ApiResponse<BaseResponse>> DeleteFromWatchList(string firmId);
        Task<ApiResponse<PersonListResponse>> PersonList(PersonListRequest request);
        Task<ApiResponse<SearchResponse>> QuickSearch(QuickSearchRequest request);
        Task<ApiResponse<BalancelistResponse>> GetBalanceList(string firmId);
        Task<ApiResponse<FileResponse>> GetBalanceFile(string cid, string balanceId, string date);
        Task<ApiResponse<CompanyRegisterResponse>> GetCompanyRegister(string firmId);
        Task<ApiResponse<FileResponse>> GetCompanyRegister(string documentId, CompanyRegisterType registerType);
        UrlResponse GetCompanyRegisterUrl(string documentId, CompanyRegisterType registerType);
        Task<ApiResponse<AnalysisResponse>> GetAnalysis(string firmId);
        Task<ApiResponse<FirmAuditResponse>> GetFirmAudit(string firmId);
        Task<ApiResponse<ReportResponse>> GetReport(string firmId);
        UrlResponse GetContactNetworkUrl(ContactNetworkRequest request);
        UrlResponse GetTimelineUrl(TimelineRequest request);
        Task<ApiResponse<ContactFormResponse>> GetContactForm(string firmId);
        /// <summary>
        /// History and Incorporation share both the HistoryRequest input and the HistoryResponse
        /// result.
        /// </summary>
        Task<ApiResponse<HistoryResponse>> History(HistoryRequest request);
        Task<ApiResponse<HistoryResponse>> Incorporation(HistoryRequest request);
        Task<ApiResponse<BaseResponse>> AcceptMessage(int messageId);
        UrlResponse GetGraphsUrl(GraphsRequest request);
        Task<ApiResponse<ContactFormLightResponse>> GetContactFormLight(string firmId);
        Task<ApiResponse<PurchaseNewRegistrationResponse>> PurchaseNewRegistration(PurchaseNewRegistrationRequest request);
        Task<ApiResponse<PurchaseLoginResponse>> PurchaseLogin(PurchaseLoginRequest request);
        Task<ApiResponse<PurchaseOneTimePasswordResponse>> PurchaseOneTimePassword(PurchaseOneTimePasswordRequest request);
        Task<ApiResponse<PurchaseChangePasswordResponse>> PurchaseRegisterOtpPassword(PurchaseRegisterOtpPasswordRequest request);
        Task<ApiResponse<PurchaseChangePasswordResponse>> PurchaseChangePassword(PurchaseChangePasswordRequest request);
        Task<ApiResponse<GetAvailableProductsByCompanyResponse>> GetAvailableProductsByCompany(GetAvailableProductsByCompanyRequest request);
        /// <summary>
        /// Purchased products can be listed by company or by user with the same request and
        /// response types.
        /// </summary>
        Task<ApiResponse<GetPurchasedProductsResponse>> GetPurchasedProductsByCompany(GetPurchasedProductsRequest request);
        Task<ApiResponse<GetPurchasedProductsResponse>> GetPurchasedProductsByUser(GetPurchasedProductsRequest request);
        Task<ApiResponse<PurchaseProductResponse>> PurchaseProduct(PurchaseProductRequest request);
        /// <summary>
        /// The same productId and file_index pair also addresses GetPurchasedDocumentUrl, and
        /// file_index is a string, not a number.
        /// </summary>
        Task<ApiResponse<FileResponse>> GetPurchasedDocument(int productId, string file_index);
        UrlResponse GetPurchasedDocumentUrl(int productId, string file_index);
        UrlResponse GetZoomUrl(string username, string cid);
    }
}
