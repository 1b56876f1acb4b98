using Melleno.Logic.Helpers.Interfaces;
using Melleno.Pages;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers.Implementations
{
    public class RenewToken : IRenewToken
    {
        private readonly DependencyContainer _dependencyContainer;
        private readonly INavigation _navigation;

        public RenewToken(DependencyContainer dependencyContainer, INavigation navigation)
        {
            _dependencyContainer = dependencyContainer;
            _navigation = navigation;
        }

        /// <summary>
        /// Signs in again with the last used user name and password, which gives the client a new
        /// token; without them, or when that fails, the login page is shown.
        /// </summary>
        public async Task<bool> RunProccess()
        {
            var userName = Models.SharedPreferences.SharedPreferences.LastUsedUserName;
            var password = Models.SharedPreferences.SharedPreferences.LastUsedPassword;
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                var login = await _dependencyContainer.Client.LoginAndRights(userName, password);
                if (login.WasSuccessful)
                {
                    _dependencyContainer.LoggerClass.LogInfo("Token renewed");
                    return true;
                }
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                _navigation.PushAsync(new LoginPage(_dependencyContainer));
            });
            return false;
        }
    }
}
