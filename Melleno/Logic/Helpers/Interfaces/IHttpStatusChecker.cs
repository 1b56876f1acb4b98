/*
 * Declares a check that takes a request URL and the HTTP status it returned.
 */
using System.Net;

namespace Melleno.Logic.Helpers.Interfaces
{
    public interface IHttpStatusChecker
    {
        void CheckHttpStatus(string url, HttpStatusCode status);
    }
}
