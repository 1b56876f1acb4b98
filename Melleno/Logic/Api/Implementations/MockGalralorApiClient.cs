/*
 * Implements IGalralorApiClient by answering every call with a fixed in-memory result wrapped in
 * an already completed Task, so no request leaves the process and awaiting never actually waits.
 * Each method builds a new ApiResponse with HttpStatusCode OK and a hard-coded payload, and it
 * ignores its arguments. The IHttpApi given to the constructor is neither stored nor used. No
 * state is shared between calls, so they can be made in any order and any number of times, and
 * repeated calls return separate objects with the same values.
 */
using Melleno.Logic.Api.Interfaces;
using Melleno.Models.ApiModels;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Melleno.Logic.Api.Implementations
{
    public partial class MockGalralorApiClient : IGalralorApiClient
    {
        /// <summary>
        /// The IHttpApi argument is discarded without being checked, so passing null does not throw
        /// here.
        /// </summary>
        public MockGalralorApiClient(IHttpApi api)
        {
            
        }

        /// <summary>
        /// Any user name and password, including null or empty ones, yield the same token, so this
        /// login never fails.
        /// </summary>
        public Task<ApiResponse<LoginResponse>> Login(string userName, string password)
        {
            return Task.FromResult(new ApiResponse<LoginResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new LoginResponse() { token = "dummy" } });
        }

        /// <summary>
        /// Returns an empty BaseResponse rather than leaving Response null, so callers that read
        /// Response get an object.
        /// </summary>
        public Task<ApiResponse<BaseResponse>> Logout()
        {
            return Task.FromResult(new ApiResponse<BaseResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new BaseResponse() { } });
        }

        /// <summary>
        /// The list has two entries, and LoginAndRights returns a different pair. CegElemzes
        /// appears in both, CegTortenet appears only here and CegKivonat appears only there, so
        /// code that compares the two sources sees them differ.
        /// </summary>
        public Task<ApiResponse<List<Rights>>> Rights()
        {
            return Task.FromResult(new ApiResponse<List<Rights>>() { HttpStatusCode = HttpStatusCode.OK, Response = new List<Rights>(){Melleno.Models.ApiModels.Rights.CegTortenet, Melleno.Models.ApiModels.Rights.CegElemzes } });
        }

        public Task<ApiResponse<UserProfileResponse>> UserProfile()
        {
            // HttpStatusCode is set to OK, as in every other response here, so code that branches
            // on the status code treats this profile like the rest.
            return Task.FromResult(new ApiResponse<UserProfileResponse>() { HttpStatusCode = HttpStatusCode.OK, Response = new UserProfileResponse() { userid = "valaki", email = "valaki@valahol.example", name = "Valaki Valahol" } });
        }

        /// <summary>
        /// The request is not read, so the result holds exactly one message whatever filter the
        /// request carries.
        /// </summary>
        public Task<ApiResponse<IEnumerable<MessagesResponse>>> GetMessages(MessagesRequest request)
        {
            var list = new List<MessagesResponse>()
            {
                new MessagesResponse()
            {
                // date and valid_to each read DateTime.Now separately, so valid_to falls one day
                // after date plus the tiny gap between the two reads. The message therefore stays
                // inside its validity window for about a day after the call.
                Id = 1,
                Type = MessageType.complist,
                date = DateTime.Now,
                desc = "Message description",
                show = Show.always,
                title = "Message title",
                valid_to = DateTime.Now.AddDays(1)
            }
            };
            // The payload is exposed as IEnumerable, but the object behind it is the List built
            // above. A new list is built on each call, so changing one result does not affect
            // later calls.
            return Task.FromResult(new ApiResponse<IEnumerable<MessagesResponse>> 
            { 
                HttpStatusCode = HttpStatusCode.OK, 
                Response = list
            });
        }

        /// <summary>
        /// The id is ignored, and every id returns the same HTML. The string is verbatim, so its
        /// line breaks and leading indentation are part of the content.
        /// </summary>
        public Task<ApiResponse<string>> GetMessage(int id)
        {
            return Task.FromResult(new ApiResponse<string>
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = @"
                    <html>
                        <body>
                            <h1>This is a heading</h1>
                            <p>
                                Hello world!
                            </p>
                        </body>
                    </html>"
            });
        }

        /// <summary>
        /// updateTime is a string in the day, date, time GMT layout used by HTTP headers rather
        /// than a DateTime, so callers must parse it themselves. The value never changes between
        /// calls.
        /// </summary>
        public Task<ApiResponse<UpdateTimeResponse>> UpdateTime()
        {
            return Task.FromResult(new ApiResponse<UpdateTimeResponse>() 
            { HttpStatusCode = HttpStatusCode.OK, 
                Response = new UpdateTimeResponse() 
                {
                     updateTime = "Wed, 25 Dec 2019 10:41:40 GMT"
                }
            });
        }

        /// <summary>
        /// Combines Login and Rights in one call. The token matches the one Login returns, and the
        /// credentials are ignored in the same way.
        /// </summary>
        public Task<ApiResponse<LoginAndRightsResponse>> LoginAndRights(string userName, string password)
        {
            return Task.FromResult(new ApiResponse<LoginAndRightsResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new LoginAndRightsResponse()
                {
                    token = "dummy",
                    rights = new List<Rights>()
                    {
                        Melleno.Models.ApiModels.Rights.CegElemzes,
                        Melleno.Models.ApiModels.Rights.CegKivonat
                    }
                }
            });
        }

        /// <summary>
        /// The history holds a single ListaElem. GetFavorites and GetWatchList carry the same field
        /// values, so one item with the same CID appears in all three lists.
        /// </summary>
        public Task<ApiResponse<BrowsingHistoryResponse>> GetBrowsingHistory()
        {
            return Task.FromResult(new ApiResponse<BrowsingHistoryResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new BrowsingHistoryResponse()
                {
                    list = new List<ListaElem>() 
                    { 
                        new ListaElem() 
                        { 
                            // Every field here is a string except AllapotKod, which is an int.
                            // AlapitasDatuma is a dotted year.month.day string, not a DateTime.
                            CID = "123456789", 
                            Adoszam = "987654321",
                            AlapitasDatuma = "2019.01.01", 
                            AllapotKod=1, 
                            AllapotSzoveg = "a cég állapota",
                            Cegjegyzekszam = "147258369",
                            HosszuNev = "Ez a nagyon hosszú neve a cégnek",
                            RovidNev = "Rövid név",
                            Szekhely = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159."
                        } 
                    }
                }
            });
        }

        /// <summary>
        /// No state is kept, so AddToFavorites and DeleteFromFavorites do not change what this
        /// method returns. The list stays the same after either call.
        /// </summary>
        public Task<ApiResponse<FavouritesResponse>> GetFavorites()
        {
            return Task.FromResult(new ApiResponse<FavouritesResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new FavouritesResponse()
                {
                    list = new List<ListaElem>()
                    {
                        new ListaElem()
                        {
                            CID = "123456789",
                            Adoszam = "987654321",
                            AlapitasDatuma = "2019.01.01",
                            AllapotKod=1,
                            AllapotSzoveg = "a cég állapota",
                            Cegjegyzekszam = "147258369",
                            HosszuNev = "Ez a nagyon hosszú neve a cégnek",
                            RovidNev = "Rövid név",
                            Szekhely = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159."
                        }
                    }
                }
            });
        }

        /// <summary>
        /// firmId is ignored, and success is reported with an empty BaseResponse whether or not the
        /// firm exists or is already listed.
        /// </summary>
        public Task<ApiResponse<BaseResponse>> AddToFavorites(string firmId)
        {
            return Task.FromResult(new ApiResponse<BaseResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new BaseResponse()
            });
        }

        public Task<ApiResponse<BaseResponse>> DeleteFromFavorites(string firmId)
        {
            return Task.FromResult(new ApiResponse<BaseResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK
            });
        }

        /// <summary>
        /// Uses the FavouritesResponse type as well, so the watch list and the favourites share one
        /// shape and, here, identical content.
        /// </summary>
        public Task<ApiResponse<FavouritesResponse>> GetWatchList()
        {
            return Task.FromResult(new ApiResponse<FavouritesResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new FavouritesResponse()
                {
                    list = new List<ListaElem>()
                    {
                        new ListaElem()
                        {
                            CID = "123456789",
                            Adoszam = "987654321",
                            AlapitasDatuma = "2019.01.01",
                            AllapotKod=1,
                            AllapotSzoveg = "a cég állapota",
                            Cegjegyzekszam = "147258369",
                            HosszuNev = "Ez a nagyon hosszú neve a cégnek",
                            RovidNev = "Rövid név",
                            Szekhely = "1048, Budapest ÁrvíztűrőTükörfúrógép utca 159."
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Success is reported for any firmId, including null. Nothing is recorded, so GetWatchList
        /// returns the same list afterwards.
        /// </summary>
        public Task<ApiResponse<BaseResponse>> AddToWatchList(string firmId)
        {
            return Task.FromResult(new ApiResponse<BaseResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new BaseResponse()
            });
        }

        /// <summary>
        /// As with adding, nothing is removed, so the entry GetWatchList returns is still present
        /// after this call.
        /// </summary>
        public Task<ApiResponse<BaseResponse>> DeleteFromWatchList(string firmId)
        {
            return Task.FromResult(new ApiResponse<BaseResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new BaseResponse()
            });
        }

        /// <summary>
        /// The request is ignored, and one PersonElement is returned with only its Company set, so
        /// any other PersonElement members keep their default values.
        /// </summary>
        public Task<ApiResponse<PersonListResponse>> PersonList(PersonListRequest request)
        {
            return Task.FromResult(new ApiResponse<PersonListResponse>()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Response = new PersonListResponse() 
                { 
                    list = new List<PersonElement>() 
                    { 
                        new PersonElement() 
                        { 
                            // Turnover is a number and Addresses is a list of plain strings with
                            // one entry, so code that shows addresses must handle a list even for
                            // a single address.
                            Company = new Company()
                            {
                                ID = "123456789",
                                FullName = "Ez itt a teljes cégnév",
                                Name = "Cégnév",
                                RegNum = "987654321",
                                Turnover = 258963,
                                Addresses = new List<string>()
                                {
                                    "1010, Budapest, Rövid utca 1"
                                }
                            }
                        }
                    } 
                }
            });
        }
    }
}
