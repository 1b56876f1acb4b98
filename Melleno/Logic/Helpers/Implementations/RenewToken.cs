using Melleno.Logic.Helpers.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers.Implementations
{
    public class RenewToken : IRenewToken
    {
        private readonly DependencyContainer _dependencyContainer;

        public RenewToken(DependencyContainer dependencyContainer, INavigation navigation)
        {
            _dependencyContainer = dependencyContainer;
        }

        /// <summary>
        /// Signs in again with the last used user name and password, which gives the client a new
        /// token. It shows no page: on a refusal HttpStatusChecker asks the page shown for the
        /// sign-in.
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
            return false;
        }
    }
}
