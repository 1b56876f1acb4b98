using System;
using System.Linq;

namespace Melleno.Logic.Helpers
{
    public static class UrlHelper
    {
        /// <summary>
        /// Builds "name=value&amp;..." from the public properties of the request, URL-encoded;
        /// properties that are null are left out.
        /// </summary>
        public static string GetQueryString(object request)
        {
            var parameters = request.GetType().GetProperties()
                .Where(p => p.GetValue(request) != null)
                .Select(p => p.Name + "=" + Uri.EscapeDataString(p.GetValue(request).ToString()));
            return string.Join("&", parameters);
        }
    }
}
