/*
 * Starts the app by registering the license and crash reporting, showing MainPage, building the
 * DependencyContainer from its navigation, applying the stored or detected UI language and setting
 * up push notifications. When the app starts, RunStartupLogic runs off the UI thread. It may sign
 * in silently with remembered credentials, filling the static CurrentUser, then loads message
 * history, fetches marketing messages and picks the first one still due. Finally it replaces
 * MainPage on the main thread with the tutorial, that message, the search page or the login page,
 * in that order of priority.
 */
using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Melleno.Models.ViewModels;
using Xamarin.Forms;
using Xamarin.Essentials;
using Melleno.Models;
using Melleno.Models.SharedPreferences;
using System.Linq;
using Syncfusion.Licensing;
using System.Globalization;
using Melleno.Logic.Api.Interfaces;
using Com.OneSignal;
using Melleno.Pages;
using Melleno.Resx;

[assembly: Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]

namespace Melleno
{
    public partial class App : Application
    {
        /// <summary>
        /// Created in the constructor and passed to every page the startup logic creates; it
        /// supplies the API client and the logger.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        
        /// <summary>
        /// Static and shared across the app. It starts logged out, so a launch counts as signed in
        /// only after the automatic sign-in below succeeds.
        /// </summary>
        public static CurrentUserModel CurrentUser = new CurrentUserModel();

        public App()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            AppCenter.Start("android=YOUR_ANDROID_APP_SECRET;" +
            "ios=YOUR_IOS_APP_SECRET;",
            typeof(Crashes));

            Device.SetFlags(new[] { "IndicatorView_Experimental" });

            InitializeComponent();

            // MainPage must exist before the container is made, because the container takes its
            // Navigation. This page stays on screen until RunStartupLogic replaces it.
            MainPage = new NavigationPage(new MainPage());
            
            _dependencyContainer = new DependencyContainer(MainPage.Navigation, false);

            // Runs after the container exists because it calls Client.SetLanguage.
            SetLanguage();

            OneSignal.Default.Initialize("YOUR_ONESIGNAL_APP_ID");

            OneSignal.Default.PromptForPushNotificationsWithUserResponse();
        }

        protected override void OnStart()
        {
            // RunStartupLogic is async void, so OnStart returns at once and MainPage stays visible
            // while the startup work continues.
            RunStartupLogic();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        /// <summary>
        /// Records now as the time of the user's last sign-in activity.
        /// </summary>
        public void UpdateLastLoginDate()
        {
            Preferences.Set("LastLoginDate", DateTime.Now);
        }

        private async void RunStartupLogic()
        {
            // The lambda runs on a thread-pool thread, so every later MainPage change goes through
            // Device.BeginInvokeOnMainThread. With an async lambda, the Task that StartNew returns
            // completes when the lambda reaches its first await, not when the lambda finishes.
            await Task.Factory.StartNew(async () => {
                try
                {
                    // Automatic sign-in happens only when nobody is signed in, remember-me is on
                    // and both the stored username and password are non-empty. Otherwise the user
                    // stays logged out and ends on LoginPage, unless the tutorial or a marketing
                    // message takes priority.
                    if (!CurrentUser.IsLoggedIn && SharedPreferences.RememberMe && SharedPreferences.LastUsedUserName != "" && SharedPreferences.LastUsedPassword != "")
                    {
                        var login = await _dependencyContainer.Client.LoginAndRights(SharedPreferences.LastUsedUserName, SharedPreferences.LastUsedPassword);

                        if (login.WasSuccessful)
                        {
                            _dependencyContainer.LoggerClass.LogInfo("User login successfull");
                            
                            CurrentUser.IsLoggedIn = true;
                            // The rights list is rebuilt from this login response rather than
                            // appended to any earlier entries.
                            CurrentUser.Rights = new System.Collections.Generic.List<Models.ApiModels.Rights>();
                            
                            _dependencyContainer.LoggerClass.LogInfo("User rights:");

                            foreach(var rights in login.Response.rights)
                            {
                                CurrentUser.Rights.Add(rights);

                                _dependencyContainer.LoggerClass.LogInfo(rights.ToString());
                            }

                            // Any right at all makes the user premium: one returned right gives
                            // IsPremium true, while none gives false.
                            if(CurrentUser.Rights.Count != 0)
                            {
                                CurrentUser.IsPremium = true;

                                _dependencyContainer.LoggerClass.LogInfo("User is Premium:");
                            }
                            else
                            {
                                CurrentUser.IsPremium = false;

                                _dependencyContainer.LoggerClass.LogInfo("User is NOT Premium:");
                            }

                            // A failed profile call does not undo the sign-in; the user stays
                            // logged in with blank profile fields.
                            var profile = await _dependencyContainer.Client.UserProfile();

                            if (profile.WasSuccessful)
                            {
                                CurrentUser.Name = profile.Response.name;
                                CurrentUser.CompanyName = profile.Response.firmname;
                                CurrentUser.Username = profile.Response.userid;
                                CurrentUser.Headquarters = profile.Response.headquarters;
                                CurrentUser.FirmName = profile.Response.firmname;
                            }
                            else
                            {
                                CurrentUser.Name = "";
                                CurrentUser.CompanyName = "";
                                CurrentUser.Username = "";
                                CurrentUser.Headquarters = "";
                                CurrentUser.FirmName = "";
                            }

                            _dependencyContainer.LoggerClass.LogInfo("User info: " + CurrentUser.Name + ", " + CurrentUser.CompanyName);
                        }
                    }

                    // Both histories must be loaded before the loop below checks message Ids
                    // against them.
                    await MessageHistory.LoadReadMessages();

                    await MessageHistory.LoadOptOutMessages();

                    Models.ApiModels.MessagesResponse marketingMessage = null;

                    //Check marketing message
                    var marketingResponse = await _dependencyContainer.Client.GetMessages(new Models.ApiModels.MessagesRequest
                    {
                        maxcount = 100,
                        type = new System.Collections.Generic.List<Models.ApiModels.MessageType> { Models.ApiModels.MessageType.marketing },
                        version = Constants.AppVersionInt
                    });

                    // A failed or null response leaves marketingMessage null, so navigation falls
                    // through to the choice based on login state.
                    if (marketingResponse.WasSuccessful && marketingResponse.Response != null)
                    {
                        _dependencyContainer.LoggerClass.LogInfo("GetMessages result:");

                        foreach (var message in marketingResponse.Response)
                        {
                            _dependencyContainer.LoggerClass.LogInfo(message.title);
                        }

                        if(marketingResponse.Response.Count() > 0)
                        {
                            // Takes the first message, in response order, that passes every
                            // filter; any later candidates are ignored.
                            foreach (var message in marketingResponse.Response)
                            {
                                // Only dates are compared, so a message whose valid_to is today is
                                // still shown and one that ended yesterday is skipped.
                                if(message.valid_to.HasValue && message.valid_to.Value.Date < DateTime.Now.Date)
                                {
                                    continue;
                                }
                                
                                // A message is also skipped if its start date is after today.
                                // Only messages dated today or earlier qualify.
                                if(message.date.HasValue && message.date.Value.Date > DateTime.Now.Date)
                                {
                                    continue;
                                }

                                // A never message is always hidden. A once message is hidden after
                                // its Id is in ReadMessages, and an opt_out message after its Id
                                // is in OptOutMessages. Any other show value passes. For example,
                                // a once message with Id 7 that is already read is skipped and the
                                // loop moves on.
                                if (message.show != Models.ApiModels.Show.never
                                    && (message.show != Models.ApiModels.Show.once || !MessageHistory.ReadMessages.Contains(message.Id))
                                    && (message.show != Models.ApiModels.Show.opt_out || !MessageHistory.OptOutMessages.Contains(message.Id)))
                                {
                                    marketingMessage = message;

                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogInfo("GetMessages error ");
                    }

                    _dependencyContainer.LoggerClass.LogInfo("Check wether we are logged in and go to Homepage or LoginPage");

                    // The flag defaults to true, so the first launch shows the tutorial even when
                    // a marketing message or a sign-in exists. The flag is cleared first so later
                    // launches skip the tutorial.
                    if(Preferences.Get("ShowTutorial", true))
                    {
                        Preferences.Set("ShowTutorial", false);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new NavigationPage(new TutorialPage(_dependencyContainer));
                        });
                    }
                    else if(marketingMessage != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new NavigationPage(new MarketingMessagePage(_dependencyContainer, marketingMessage));
                        });
                    }
                    else if (CurrentUser.IsLoggedIn)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new NavigationPage(new MainSearchPage(_dependencyContainer));
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new NavigationPage(new LoginPage(_dependencyContainer));
                        });
                    }

                }
                catch (Exception e)
                {
                    // Any exception from sign-in, history loading or the message fetch lands here.
                    // The page is then chosen only by whether IsLoggedIn was already set, so a
                    // failure after a successful sign-in still opens the search page.
                    _dependencyContainer.LoggerClass.LogError("StartupLogic error " + e.Message);

                    if (CurrentUser != null && CurrentUser.IsLoggedIn)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new NavigationPage(new MainSearchPage(_dependencyContainer));
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MainPage = new NavigationPage(new LoginPage(_dependencyContainer));
                        });
                    }
                }
            });
            
        }

        private void SetLanguage()
        {
            // The value 0 is handled as unset: a language is detected and stored. The other known
            // values set AppResources.Culture explicitly and tell the API client the same
            // language.
            switch(SharedPreferences.ProgramLanguage)
            {
                case 0:
                    
                    // Case 0 leaves AppResources.Culture unchanged and detects the language from
                    // which translation of the Hungarian resource string was loaded. It then
                    // stores that choice so later launches take the explicit cases.
                    if(AppResources.Hungarian.Equals("Magyar"))
                    {
                        SharedPreferences.ProgramLanguage = ProgramLanguages.HungarianLanguage;
                        _dependencyContainer.Client.SetLanguage(DisplayLanguage.hu);
                    }
                    else if (AppResources.Hungarian.Equals("Ungarn"))
                    {
                        SharedPreferences.ProgramLanguage = ProgramLanguages.GermanLanguage;
                        _dependencyContainer.Client.SetLanguage(DisplayLanguage.de);
                    }
                    else
                    {
                        SharedPreferences.ProgramLanguage = ProgramLanguages.EnglishLanguage;
                        _dependencyContainer.Client.SetLanguage(DisplayLanguage.en);
                    }
                    
                    break;
                case ProgramLanguages.HungarianLanguage:
                    AppResources.Culture = new CultureInfo("hu");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.hu);
                    break;
                case ProgramLanguages.EnglishLanguage:
                    AppResources.Culture = new CultureInfo("en");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.en);
                    break;
                case ProgramLanguages.GermanLanguage:
                    AppResources.Culture = new CultureInfo("de");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.de);
                    break;
                // Unknown stored values fall back to English without overwriting the stored
                // setting.
                default:
                    AppResources.Culture = new CultureInfo("en");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.en);
                    break;
            }
        }
    }
}
