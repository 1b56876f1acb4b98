using System.Collections.Generic;
using System.ComponentModel;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// The signed-in user. The menu header, the side menu and the search pages bind to it, so the
    /// shown values announce their changes.
    /// </summary>
    public class CurrentUserModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _isLoggedIn;
        private bool _isLightLoggedIn;
        private bool _isPremium;
        private string _name;
        private string _companyName;

        /// <summary>
        /// Signed in with a full (premium service) account.
        /// </summary>
        public bool IsLoggedIn
        {
            get { return _isLoggedIn; }
            set
            {
                _isLoggedIn = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoggedIn)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoggedInForHeaderButton)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoggedOutForHeaderButton)));
            }
        }

        /// <summary>
        /// Signed in with a light (in-app purchase) account.
        /// </summary>
        public bool IsLightLoggedIn
        {
            get { return _isLightLoggedIn; }
            set
            {
                _isLightLoggedIn = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLightLoggedIn)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoggedInForHeaderButton)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoggedOutForHeaderButton)));
            }
        }

        /// <summary>
        /// The menu header offers logout for either kind of sign-in.
        /// </summary>
        public bool IsLoggedInForHeaderButton
        {
            get { return IsLoggedIn || IsLightLoggedIn; }
        }

        public bool IsLoggedOutForHeaderButton
        {
            get { return !IsLoggedInForHeaderButton; }
        }

        public bool IsPremium
        {
            get { return _isPremium; }
            set
            {
                _isPremium = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsPremium)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsNotPremium)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsNotPremiumVisible)));
            }
        }

        public bool IsNotPremium
        {
            get { return !IsPremium; }
        }

        /// <summary>
        /// Premium offers are shown only where PremiumHider allows them.
        /// </summary>
        public bool IsNotPremiumVisible
        {
            get { return IsNotPremium && PremiumHider.IsVisible(); }
        }

        public bool IsInTestMode { get; set; }

        public bool SzemelyesKapcsHaloEnabled { get; set; }

        public List<Rights> Rights { get; set; } = new List<Rights>();

        /// <summary>
        /// The LoginType of a light sign-in as an int; -1 when not signed in that way.
        /// </summary>
        public int LightUserType { get; set; } = -1;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CompanyName)));
            }
        }

        public string Username { get; set; }
        public string FirmName { get; set; }
        public string Headquarters { get; set; }

        /// <summary>
        /// Forgets the signed-in user: no sign-in, no rights, no profile.
        /// </summary>
        public void LogoutUser()
        {
            IsLoggedIn = false;
            IsLightLoggedIn = false;
            IsPremium = false;
            Rights = new List<Rights>();
            LightUserType = -1;
            Name = "";
            CompanyName = "";
            Username = "";
            FirmName = "";
            Headquarters = "";
        }
    }
}
