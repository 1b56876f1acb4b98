// Stand-in for the Plugin.GoogleClient package (Google sign-in on the phone), holding only the
// members Melleno calls (Logic/Helpers/GoogleLogin.cs, Pages/LoginLightPage, LoginLightPageTabbed).
// No Google account is on this machine: LoginAsync answers Canceled, unless a test's own call has
// set GoogleClientManager.DeviceAccount (the account the user picks at the sign-in prompt);
// nothing in the app sets it.
using System;
using System.Threading.Tasks;
using Plugin.GoogleClient.Shared;

namespace Plugin.GoogleClient.Shared
{
    public enum GoogleActionStatus
    {
        Canceled,
        Unauthorized,
        Completed,
        Error
    }

    public class GoogleUser
    {
        public string Id { get; set; }
        public string Email { get; set; }
    }

    public class GoogleClientResultEventArgs<T> : EventArgs
    {
        public GoogleClientResultEventArgs(GoogleActionStatus status)
        {
            Status = status;
        }

        public GoogleActionStatus Status { get; }
    }
}

namespace Plugin.GoogleClient
{
    public interface IGoogleClientManager
    {
        event EventHandler<GoogleClientResultEventArgs<GoogleUser>> OnLogin;
        GoogleUser CurrentUser { get; }
        bool IsLoggedIn { get; }
        Task LoginAsync();
        void Logout();
    }

    public static class CrossGoogleClient
    {
        public static IGoogleClientManager Current { get; } = new GoogleClientManager();
    }

    public class GoogleClientManager : IGoogleClientManager
    {
        /// <summary>
        /// For a test's own call only: the account picked at the sign-in prompt. Null means the
        /// user cancels the prompt.
        /// </summary>
        public static GoogleUser DeviceAccount { get; set; }

        public event EventHandler<GoogleClientResultEventArgs<GoogleUser>> OnLogin;

        public GoogleUser CurrentUser { get; private set; }

        public bool IsLoggedIn => CurrentUser != null;

        public Task LoginAsync()
        {
            var account = DeviceAccount;
            if (account == null)
            {
                OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(GoogleActionStatus.Canceled));
            }
            else
            {
                CurrentUser = account;
                OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(GoogleActionStatus.Completed));
            }
            return Task.CompletedTask;
        }

        public void Logout()
        {
            CurrentUser = null;
        }
    }
}
