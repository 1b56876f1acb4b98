/*
 * Declares a generic HTTP layer. Get and Delete take only a URL, while Patch, Post and Put also
 * take a TData payload, and all of them wrap a TReturn reference type in an ApiResponse.
 * Authentication and language headers are set through separate calls, and UserNotAuthorized is an
 * event listeners can subscribe to.
 */
using Melleno.Models.ApiModels;
using System;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Melleno.Logic.Api.Interfaces
{
    public interface IHttpApi
    {
        event EventHandler UserNotAuthorized;
        void SetAuthenticationHeaderValue(AuthenticationHeaderValue value);
        void SetLanguageHeader(string key, string value);
        Task<ApiResponse<TReturn>> Get<TReturn>(string url) where TReturn : class;
        Task<ApiResponse<TReturn>> Patch<TReturn,TData>(string url, TData data) where TReturn : class;
        Task<ApiResponse<TReturn>> Post<TReturn,TData>(string url, TData data) where TReturn : class;
        Task<ApiResponse<TReturn>> Put<TReturn,TData>(string url, TData data) where TReturn : class;
        Task<ApiResponse<TReturn>> Delete<TReturn>(string url) where TReturn : class;
    }
}
