/*
 * Stands in for the Galralor API client with canned data and no network. Task-returning methods
 * answer at once through Task.FromResult with HttpStatusCode OK, and the Url methods build
 * addresses under MockUrl with the token "dummy". Request arguments are ignored except where a url
 * embeds them. The private builders at the end create new objects on each call, so a caller
 * changing a returned object does not alter what later calls get. The same company appears
 * everywhere: its name, tax number, register number and founding date agree across the search hit,
 * the light detail, the basic data and the contact forms.
 */
using Melleno.Logic.Api.Interfaces;
using Melleno.Models.ApiModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Melleno.Logic.Api.Implementations
{
    public partial class MockGalralorApiClient : IGalralorApiClient
    {
        /// <summary>
        /// Ends with "/" so each Url method can append a path without a separator. For example,
        /// GetTimelineUrl with cid "123" gives MockUrl followed by "melleno/timeline/123/".
        /// </summary>
        private const string MockUrl = "https://api.example/rest/v1/";

        /// <summary>
        /// The language is ignored; the canned texts are Hungarian.
        /// </summary>
        public void SetLanguage(DisplayLanguage language)
        {
        }

        /// <summary>
        /// Accepts every offer request; the reply is an empty BaseResponse.
        /// </summary>
        public Task<ApiResponse<BaseResponse>> RequestingOffer(RequestingOfferRequest request)
        {
            return Task.FromResult(new ApiResponse<BaseResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new BaseResponse() });
        }

        /// <summary>
        /// Gives the same empty answer whatever is sent, so the lost-password flow always gets an
        /// OK status.
        /// </summary>
        public Task<ApiResponse<BaseResponse>> LostPassword(LostPasswordRequest request)
        {
            return Task.FromResult(new ApiResponse<BaseResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new BaseResponse() });
        }

        /// <summary>
        /// The request is ignored; the search always finds the same single company.
        /// </summary>
        public Task<ApiResponse<SearchResponse>> Light(LightRequest request)
        {
            // total_found is 1 and matches the list length, so a caller counting hits sees exactly
            // one.
            return Task.FromResult(new ApiResponse<SearchResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new SearchResponse() { exact = new CegLista() { total_found = 1, list = new List<ListaElem>() { MockCompany() } } } });
        }

        /// <summary>
        /// The firmId is not looked at. The fields repeat MockCompany's values, with Letszam as the
        /// text "12" and Ev as the number 2019.
        /// </summary>
        public Task<ApiResponse<LightOnlyOneResponse>> Light(string firmId)
        {
            return Task.FromResult(new ApiResponse<LightOnlyOneResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new LightOnlyOneResponse()
                {
                    HosszuNev = "Ez a nagyon hosszú neve a cégnek",
                    RovidNev = "Rövid név",
                    Szekhely = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159.",
                    Cegjegyzekszam = "147258369",
                    Adoszam = "987654321",
                    AlapitasDatuma = "2019.01.01",
                    Letszam = "12",
                    Ev = 2019
                }
            });
        }

        public Task<ApiResponse<IsFavouriteResponse>> IsFavorite(string firmId)
        {
            // Always true, so every company shows as a favourite.
            return Task.FromResult(new ApiResponse<IsFavouriteResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new IsFavouriteResponse() { isfavourite = true } });
        }

        public Task<ApiResponse<IsFavouriteResponse>> IsOnWatchList(string firmId)
        {
            // Also uses the favourite response type; isfavourite true here means every company
            // counts as watched.
            return Task.FromResult(new ApiResponse<IsFavouriteResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new IsFavouriteResponse() { isfavourite = true } });
        }

        public Task<ApiResponse<SearchResponse>> QuickSearch(QuickSearchRequest request)
        {
            // Gives the same single hit as Light(LightRequest), so premium and light searches find
            // the same company.
            return Task.FromResult(new ApiResponse<SearchResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new SearchResponse() { exact = new CegLista() { total_found = 1, list = new List<ListaElem>() { MockCompany() } } } });
        }

        public Task<ApiResponse<BalancelistResponse>> GetBalanceList(string firmId)
        {
            // One simplified annual report entry with primary_key "1"; GetBalanceFile returns the
            // same mock file for this key or any other.
            return Task.FromResult(new ApiResponse<BalancelistResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new BalancelistResponse()
                {
                    list = new List<BalancelistElem>()
                    {
                        new BalancelistElem() { primary_key = "1", datum = "2019.12.31", beadas = "2020.05.31", nev = "Mérleg", title = "Egyszerűsített éves beszámoló", extension = "pdf" }
                    }
                }
            });
        }

        /// <summary>
        /// Every file id and date give the same small text file.
        /// </summary>
        public Task<ApiResponse<FileResponse>> GetBalanceFile(string cid, string balanceId, string date)
        {
            return Task.FromResult(new ApiResponse<FileResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = MockFile() });
        }

        public Task<ApiResponse<CompanyRegisterResponse>> GetCompanyRegister(string firmId)
        {
            // One founding document of type cc; GetCompanyRegister(string, CompanyRegisterType)
            // returns MockFile for it.
            return Task.FromResult(new ApiResponse<CompanyRegisterResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new CompanyRegisterResponse()
                {
                    list = new List<CompanyRegisterListElem>()
                    {
                        new CompanyRegisterListElem() { primary_key = "1", type = CompanyRegisterType.cc, title = "Létesítő okirat", extension = "pdf", datum = "2019.01.01", megjelenes = "2019.01.15", info = "1 oldal" }
                    }
                }
            });
        }

        public Task<ApiResponse<FileResponse>> GetCompanyRegister(string documentId, CompanyRegisterType registerType)
        {
            // Neither the id nor the type matters; the answer is always MockFile.
            return Task.FromResult(new ApiResponse<FileResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = MockFile() });
        }

        public UrlResponse GetCompanyRegisterUrl(string documentId, CompanyRegisterType registerType)
        {
            // registerType is written by its enum name, so type cc and document "42" give a Url
            // ending in "melleno/companyregister/cc/42".
            return new UrlResponse() { Url = $"{MockUrl}melleno/companyregister/{registerType}/{documentId}", BaseUrl = $"{MockUrl}melleno/contactnetwork/", Token = "dummy" };
        }

        /// <summary>
        /// Only the basic data is filled; every other section is left null.
        /// </summary>
        public Task<ApiResponse<AnalysisResponse>> GetAnalysis(string firmId)
        {
            return Task.FromResult(new ApiResponse<AnalysisResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new AnalysisResponse() { alapadatok = MockAlapadatok() } });
        }

        public Task<ApiResponse<FirmAuditResponse>> GetFirmAudit(string firmId)
        {
            // kategoriak is an empty list rather than null, so a caller can loop over it and find
            // nothing.
            return Task.FromResult(new ApiResponse<FirmAuditResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new FirmAuditResponse() { alapadatok = MockAlapadatok(), kategoriak = new List<Kategoria>() } });
        }

        public Task<ApiResponse<ReportResponse>> GetReport(string firmId)
        {
            // As in GetAnalysis, only alapadatok is set.
            return Task.FromResult(new ApiResponse<ReportResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new ReportResponse() { alapadatok = MockAlapadatok() } });
        }

        public UrlResponse GetContactNetworkUrl(ContactNetworkRequest request)
        {
            // Url and BaseUrl are the same path, built from request.cid.
            return new UrlResponse() { Url = $"{MockUrl}melleno/contactnetwork/{request.cid}/", BaseUrl = $"{MockUrl}melleno/contactnetwork/{request.cid}/", Token = "dummy" };
        }

        public UrlResponse GetTimelineUrl(TimelineRequest request)
        {
            // Built like GetContactNetworkUrl, with timeline in place of contactnetwork.
            return new UrlResponse() { Url = $"{MockUrl}melleno/timeline/{request.cid}/", BaseUrl = $"{MockUrl}melleno/timeline/{request.cid}/", Token = "dummy" };
        }

        public Task<ApiResponse<ContactFormResponse>> GetContactForm(string firmId)
        {
            // Phones, Emails and Webs hold one entry each and Faxes is empty, so list views get
            // both a filled case and an empty case.
            return Task.FromResult(new ApiResponse<ContactFormResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new ContactFormResponse()
                {
                    LongName = "Ez a nagyon hosszú neve a cégnek",
                    Headquaters = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159.",
                    Manager = "Valaki Valahol",
                    Phones = new List<string>() { "+36 1 123 4567" },
                    Faxes = new List<string>(),
                    Emails = new List<string>() { "valaki@valahol.example" },
                    Webs = new List<string>() { "www.valahol.example" }
                }
            });
        }

        /// <summary>
        /// History and incorporation give the same one-section document.
        /// </summary>
        public Task<ApiResponse<HistoryResponse>> History(HistoryRequest request)
        {
            return Task.FromResult(new ApiResponse<HistoryResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = MockHistory() });
        }

        public Task<ApiResponse<HistoryResponse>> Incorporation(HistoryRequest request)
        {
            // Returns MockHistory, the same document as History.
            return Task.FromResult(new ApiResponse<HistoryResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = MockHistory() });
        }

        public Task<ApiResponse<BaseResponse>> AcceptMessage(int messageId)
        {
            // messageId is ignored; every message is accepted.
            return Task.FromResult(new ApiResponse<BaseResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new BaseResponse() });
        }

        public UrlResponse GetGraphsUrl(GraphsRequest request)
        {
            // Url adds request.type after the cid, while BaseUrl stops at the cid. For example,
            // cid "1" and type "x" give paths ending in "graphs/1/x/" and "graphs/1/".
            return new UrlResponse() { Url = $"{MockUrl}melleno/graphs/{request.cid}/{request.type}/", BaseUrl = $"{MockUrl}melleno/graphs/{request.cid}/", Token = "dummy" };
        }

        public Task<ApiResponse<ContactFormLightResponse>> GetContactFormLight(string firmId)
        {
            // The light form carries single strings instead of lists and has no name or manager.
            return Task.FromResult(new ApiResponse<ContactFormLightResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new ContactFormLightResponse()
                {
                    Headquaters = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159.",
                    Phones = "+36 1 123 4567",
                    Emails = "valaki@valahol.example",
                    Webs = "www.valahol.example"
                }
            });
        }

        /// <summary>
        /// The purchase calls below never succeed: the mock takes no registration, sign-in or
        /// payment.
        /// </summary>
        public Task<ApiResponse<PurchaseNewRegistrationResponse>> PurchaseNewRegistration(PurchaseNewRegistrationRequest request)
        {
            // The failure is carried in the body, not the status: HttpStatusCode is OK while
            // success is false and error is "Mock".
            return Task.FromResult(new ApiResponse<PurchaseNewRegistrationResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new PurchaseNewRegistrationResponse() { success = false, error = "Mock" } });
        }

        public Task<ApiResponse<PurchaseLoginResponse>> PurchaseLogin(PurchaseLoginRequest request)
        {
            // Fails the same way as PurchaseNewRegistration.
            return Task.FromResult(new ApiResponse<PurchaseLoginResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new PurchaseLoginResponse() { success = false, error = "Mock" } });
        }

        public Task<ApiResponse<PurchaseOneTimePasswordResponse>> PurchaseOneTimePassword(PurchaseOneTimePasswordRequest request)
        {
            // Fails the same way; no one-time password is issued.
            return Task.FromResult(new ApiResponse<PurchaseOneTimePasswordResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new PurchaseOneTimePasswordResponse() { success = false, error = "Mock" } });
        }

        public Task<ApiResponse<PurchaseChangePasswordResponse>> PurchaseRegisterOtpPassword(PurchaseRegisterOtpPasswordRequest request)
        {
            // Answers with the change-password response type and fails with error "Mock".
            return Task.FromResult(new ApiResponse<PurchaseChangePasswordResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new PurchaseChangePasswordResponse() { success = false, error = "Mock" } });
        }

        public Task<ApiResponse<PurchaseChangePasswordResponse>> PurchaseChangePassword(PurchaseChangePasswordRequest request)
        {
            // Fails with error "Mock", like the other purchase account calls.
            return Task.FromResult(new ApiResponse<PurchaseChangePasswordResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new PurchaseChangePasswordResponse() { success = false, error = "Mock" } });
        }

        public Task<ApiResponse<GetAvailableProductsByCompanyResponse>> GetAvailableProductsByCompany(GetAvailableProductsByCompanyRequest request)
        {
            // Offers one product, storeid "riport"; PurchaseProduct never succeeds, so it cannot
            // be bought here.
            return Task.FromResult(new ApiResponse<GetAvailableProductsByCompanyResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new GetAvailableProductsByCompanyResponse()
                {
                    list = new List<StoreProduct>() { new StoreProduct() { storeid = "riport", productname = "Riport" } }
                }
            });
        }

        /// <summary>
        /// Nothing has been bought, so both purchase lists are empty.
        /// </summary>
        public Task<ApiResponse<GetPurchasedProductsResponse>> GetPurchasedProductsByCompany(GetPurchasedProductsRequest request)
        {
            return Task.FromResult(new ApiResponse<GetPurchasedProductsResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new GetPurchasedProductsResponse() { list = new ObservableCollection<PurchasedProduct>() } });
        }

        public Task<ApiResponse<GetPurchasedProductsResponse>> GetPurchasedProductsByUser(GetPurchasedProductsRequest request)
        {
            // Same empty ObservableCollection as the by-company call; a new collection is built on
            // each call.
            return Task.FromResult(new ApiResponse<GetPurchasedProductsResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new GetPurchasedProductsResponse() { list = new ObservableCollection<PurchasedProduct>() } });
        }

        public Task<ApiResponse<PurchaseProductResponse>> PurchaseProduct(PurchaseProductRequest request)
        {
            // Always fails with error "Mock", so the purchased-product lists above stay consistent
            // with it.
            return Task.FromResult(new ApiResponse<PurchaseProductResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new PurchaseProductResponse() { success = false, error = "Mock" } });
        }

        public Task<ApiResponse<FileResponse>> GetPurchasedDocument(int productId, string file_index)
        {
            // Any productId and file_index give MockFile.
            return Task.FromResult(new ApiResponse<FileResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = MockFile() });
        }

        public UrlResponse GetPurchasedDocumentUrl(int productId, string file_index)
        {
            // productId and file_index become two path segments under melleno/purchasedocument.
            return new UrlResponse() { Url = $"{MockUrl}melleno/purchasedocument/{productId}/{file_index}/", BaseUrl = $"{MockUrl}melleno/purchasedocument/", Token = "dummy" };
        }

        public UrlResponse GetZoomUrl(string username, string cid)
        {
            // username and cid fill the path around the fixed dummy and cegriport segments.
            return new UrlResponse() { Url = $"{MockUrl}mobilzoom/dummy/{username}/cegriport/{cid}", BaseUrl = $"{MockUrl}mobilzoom/", Token = "dummy" };
        }

        /// <summary>
        /// The single company both searches return. Its CID is the only id a caller can take from
        /// these searches, and the firm-specific methods ignore it anyway.
        /// </summary>
        private static ListaElem MockCompany()
        {
            return new ListaElem()
            {
                CID = "123456789",
                Adoszam = "987654321",
                AlapitasDatuma = "2019.01.01",
                AllapotKod = 1,
                AllapotSzoveg = "a cég állapota",
                Cegjegyzekszam = "147258369",
                HosszuNev = "Ez a nagyon hosszú neve a cégnek",
                RovidNev = "Rövid név",
                Szekhely = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159."
            };
        }

        /// <summary>
        /// Basic data shared by analysis, audit and report; cegallapot pairs the status text with
        /// Coloring.zold.
        /// </summary>
        private static Alapadatok MockAlapadatok()
        {
            return new Alapadatok()
            {
                nev = "Ez a nagyon hosszú neve a cégnek",
                adoszam = "987654321",
                adoszam_allapot = TaxNumberState.ervenyes,
                regnum = "147258369",
                alapitas_datuma = "2019.01.01",
                cegallapot = new Cegallapot() { megnevezes = "működő", szinezes = Coloring.zold },
                letszam = "12",
                fotev = "Ügyviteli szoftver fejlesztése"
            };
        }

        private static FileResponse MockFile()
        {
            // FileName is mock.txt. The nine characters of "Mock file" are all ASCII, so
            // FileContent is 9 bytes.
            return new FileResponse() { FileName = "mock.txt", FileContent = Encoding.UTF8.GetBytes("Mock file") };
        }

        private static HistoryResponse MockHistory()
        {
            // One section holding one subsection with one text block; both subtitle lists are
            // empty rather than null.
            return new HistoryResponse()
            {
                title = "Cégkivonat",
                subtitles = new List<SubTitle>(),
                rovatok = new List<Rovat>()
                {
                    new Rovat()
                    {
                        // rowid is a number, while the section id and the subsection id "2/1" are
                        // strings.
                        rowid = 1,
                        id = "2",
                        title = "A cég elnevezése",
                        subtitles = new List<SubTitle>(),
                        alrovatok = new List<Alrovat>()
                        {
                            new Alrovat() { id = "2/1", blocks = new List<Blokk>() { new Blokk() { text = "Ez a nagyon hosszú neve a cégnek" } } }
                        }
                    }
                }
            };
        }
    }
}
