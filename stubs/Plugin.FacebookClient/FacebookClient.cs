// Stand-in for the Plugin.FacebookClient package (Facebook sign-in on the phone), holding only the
// members Melleno calls (Pages/LoginLightPageTabbed.FacebookLogin.xaml.cs). No Facebook account is on this
// machine: RequestUserDataAsync answers Canceled, unless a test's own call has set
// FacebookClientManager.DeviceAccount (the profile of the user who signs in at the prompt);
// nothing in the app sets it.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus
    {
        Canceled,
        Completed
    }

    public class FacebookResponse
    {
        public FacebookResponse(FacebookActionStatus status, string data)
        {
            Status = status;
            Data = data;
        }

        public FacebookActionStatus Status { get; }

        /// <summary>
        /// The requested profile fields as a JSON object.
        /// </summary>
        public string Data { get; }
    }

    public interface IFacebookClient
    {
        Task<FacebookResponse> RequestUserDataAsync(string[] fields, string[] permissions);
    }

    public static class CrossFacebookClient
    {
        public static IFacebookClient Current { get; } = new FacebookClientManager();
    }

    public class FacebookClientManager : IFacebookClient
    {
        /// <summary>
        /// For a test's own call only: the profile (field name to value, e.g. "email", "id") of the
        /// user who signs in at the prompt. Null means the user cancels the prompt.
        /// </summary>
        public static Dictionary<string, string> DeviceAccount { get; set; }

        public Task<FacebookResponse> RequestUserDataAsync(string[] fields, string[] permissions)
        {
            var account = DeviceAccount;
            if (account == null)
            {
                return Task.FromResult(new FacebookResponse(FacebookActionStatus.Canceled, null));
            }
            var data = fields.Where(account.ContainsKey).ToDictionary(f => f, f => account[f]);
            return Task.FromResult(new FacebookResponse(FacebookActionStatus.Completed, JsonConvert.SerializeObject(data)));
        }
    }
}
