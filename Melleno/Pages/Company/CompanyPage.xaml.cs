/*
 * Runs the company detail screen. The constructor builds the header model from its arguments and
 * registers MessagingCenter handlers, and the first OnAppearing sizes the submenu drawer and
 * builds the tab buttons on a background task. Other views drive the page through those messages:
 * set the accordion, scroll, select a tab, reload the network or timeline view, and open the log
 * page. The handlers are removed when the page loses its parent. Display changes resize the drawer
 * and notify the active tab. GetData fetches in-app products and, for premium users, contact data,
 * and hands UI changes to the main thread with Device.BeginInvokeOnMainThread.
 */
using Melleno.Logic.Helpers;
using Melleno.Resx;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Views.Company;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Pages.Company;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Company id from the constructor; GetData uses it for the contact lookup and in its error
        /// log.
        /// </summary>
        private string Id = "";
        private CompanyListModel Company;
        private ListaElem CompanyListElem;
        private StackLayout SubpageAccordion;
        /// <summary>
        /// Whether the accordion is expanded; the SetAccordion handler resets it to false for each
        /// new accordion.
        /// </summary>
        private bool Expanded;
        /// <summary>
        /// Points at the most recently constructed CompanyPage, because the constructor overwrites
        /// it each time.
        /// </summary>
        public static CompanyPage myCompanyPage;
        private bool ShowKapcsHalo = false;
        private string KapcsHaloBaseUrl;
        private string KapcsHaloContent;
        private string IdovonalBaseUrl;
        private string IdovonalContent;
        /// <summary>
        /// Set by GetData: true only when the product response, its list and at least one item are
        /// all present.
        /// </summary>
        private bool HasInAppProducts = false;
        /// <summary>
        /// Set on the first OnAppearing; it blocks reloading on later appearances and makes the
        /// display handler ignore changes until then.
        /// </summary>
        private bool pageLoaded = false;
        private bool isOpeningLogPage = false;

        public CompanyPage(DependencyContainer dependencyContainer, string name, string address, int status, string id, bool showKapcsHalo = false)
        {
            // Fresh network-settings models for each page, so settings from a company viewed
            // earlier are not reused here.
            KapcsHaloSettingsViewModelTemp = new Kapcsolati_halo_SettingsViewModel();
            Kapcsolati_halo_settings.viewModel = new Kapcsolati_halo_SettingsViewModel();
            _dependencyContainer = dependencyContainer;

            Id = id;
            ShowKapcsHalo = showKapcsHalo;
            myCompanyPage = this;

            InitializeComponent();

            // Minimal list element built from the arguments, so the header can bind before any
            // data is fetched.
            CompanyListElem = new ListaElem
            {
                HosszuNev = name,
                Szekhely = address,
                AllapotKod = status,
                CID = id,
            };
            Company = new CompanyListModel(CompanyListElem);
            HeaderCompanyInfo.BindingContext = Company;
            RegisterMessages();
            // When PremiumHider reports hidden, the premium button is hidden and the generic
            // premium text is replaced by the iOS login hint.
            PremiumButton.IsVisible = PremiumHider.IsVisible();
            if (!PremiumHider.IsVisible())
            {
                PremiumText.Text = "";
                PremiumTextIos.Text = AppResources.ForFurtherDatePleaseLogin2iOS;
            }
        }

        protected override void OnAppearing()
        {
            // Returning from a pushed page such as LogPage raises OnAppearing again; without this
            // guard the content would be rebuilt each time.
            if (pageLoaded)
                return;

            pageLoaded = true;
            InitDrawerHeight();

            // Passes the same values the constructor stored in Company, so content is built from
            // the constructor arguments.
            LoadContent(Company.Name, Company.Address, Company.CompanyObject.AllapotKod, Company.CompanyObject.CID);
        }

        /// <summary>
        /// Default drawer height; InitDrawerHeight and the display handler overwrite it.
        /// </summary>
        private float _drawerHeight = 430;
        private void InitDrawerHeight()
        {
            // Height divided by Density gives device-independent units. For example, 1080 px at
            // density 2.7 gives 400, which is below 500, so the drawer becomes 340.
            if ((Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density) < 500)
            {
                _drawerHeight = (float)((Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density) - 60);
                Submenu.DrawerHeight = _drawerHeight;
            }
            else
            {
                // Heights of 500 units or more use the fixed 430.
                _drawerHeight = 430;
                Submenu.DrawerHeight = _drawerHeight;
            }
        }

        private void RegisterMessages()
        {
            // Unsubscirbe, ha sor végén van és nem legelején, akkor nem mindig fut le feliratkozás
            MessagingCenter.Unsubscribe<CompanyPage, StackLayout>(this, "SetAccordion");
            // Each handler uses this page as subscriber and CompanyPage as sender type, so only
            // messages sent with a CompanyPage sender reach it.
            MessagingCenter.Subscribe<CompanyPage, StackLayout>(this, "SetAccordion", (sender, arg) =>
            {
                try
                {
                    // A new accordion always starts collapsed, so the label is reset to the expand
                    // text to match.
                    ExpandAllLayout.IsVisible = true;
                    SubpageAccordion = arg;
                    Expanded = false;
                    ExpandAllLabel.Text = AppResources.ExpandAll;
                }
                catch (Exception)
                {

                }

                return;
            });

            MessagingCenter.Unsubscribe<CompanyPage, StackLayout>(this, "ScrollTo");
            MessagingCenter.Subscribe<CompanyPage, StackLayout>(this, "ScrollTo", (sender, arg) =>
            {
                try
                {
                    // Scrolls the outer page so the given layout sits at the top; the call is not
                    // awaited.
                    MainScrollView.ScrollToAsync(arg, ScrollToPosition.Start, true);
                }
                catch (Exception)
                {

                }

                return;
            });

            MessagingCenter.Unsubscribe<CompanyPage, FunctionButtonIdEnum>(this, "ShowTab");
            MessagingCenter.Subscribe<CompanyPage, FunctionButtonIdEnum>(this, "ShowTab", (sender, arg) =>
            {
                try
                {
                    View targetItem = null;

                    // No break, so if several buttons share the id, the last one wins. A child
                    // whose BindingContext is not a FunctionMenuButtonViewModel throws inside the
                    // try, and the message is then ignored.
                    foreach (var item in FunctionMenuButtonsLayout.Children)
                    {
                        if ((item.BindingContext as FunctionMenuButtonViewModel).Id == arg)
                        {
                            targetItem = item;
                        }
                    }

                    if (targetItem != null)
                    {
                        // Goes through the same path as a tap (see AddFunctionButton), then
                        // centres the button in its horizontal scroller.
                        MenuButtonClicked(targetItem);
                        FunctionMenuButtonsScrollView.ScrollToAsync(targetItem, ScrollToPosition.Center, true);
                    }
                }
                catch (Exception)
                {

                }

                return;
            });

            MessagingCenter.Unsubscribe<CompanyPage, Kapcsolati_halo_SettingsViewModel>(this, "ReloadKapcsHalo");
            // Forwards the new network settings to GetKapcsHalo. Unlike the handlers above, this
            // has no try/catch.
            MessagingCenter.Subscribe<CompanyPage, Kapcsolati_halo_SettingsViewModel>(this, "ReloadKapcsHalo", (sender, arg) =>
            {
                GetKapcsHalo(arg);
                return;
            });

            MessagingCenter.Unsubscribe<CompanyPage, Idovonal_SettingsViewModel>(this, "ReloadIdovonal");
            // Same as above for the timeline settings, through GetIdovonal.
            MessagingCenter.Subscribe<CompanyPage, Idovonal_SettingsViewModel>(this, "ReloadIdovonal", (sender, arg) =>
            {
                GetIdovonal(arg);
                return;
            });

            MessagingCenter.Unsubscribe<CompanyPage>(this, "ShowLogPage");
            MessagingCenter.Subscribe<CompanyPage>(this, "ShowLogPage", async (sender) =>
            {
                // isOpeningLogPage drops repeated "ShowLogPage" messages until the queued push has run,
                // so a burst of messages opens one log page, not several.
                if (isOpeningLogPage)
                    return;

                isOpeningLogPage = true;
                // The log page is pushed only after this delay task is awaited.
                await Task.Factory.StartNew(async () => { await Task.Delay(1000); });
                // The push is marshalled to the main thread, and the flag is cleared as soon as
                // PushAsync has been started, without waiting for it.
                Device.BeginInvokeOnMainThread(() => {
                    Navigation.PushAsync(new LogPage(_dependencyContainer));
                    isOpeningLogPage = false;
                });
                return;
            });
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // A null Parent means the page has been removed from its container, so every message
            // handler and the display event are detached to stop callbacks to a page that is gone.
            if (Parent == null)
            {
                MessagingCenter.Unsubscribe<CompanyPage, Kapcsolati_halo_SettingsViewModel>(this, "ReloadKapcsHalo");
                MessagingCenter.Unsubscribe<CompanyPage, Idovonal_SettingsViewModel>(this, "ReloadIdovonal");
                MessagingCenter.Unsubscribe<CompanyPage, FunctionButtonIdEnum>(this, "ShowTab");
                MessagingCenter.Unsubscribe<CompanyPage, StackLayout>(this, "ScrollTo");
                MessagingCenter.Unsubscribe<CompanyPage, StackLayout>(this, "SetAccordion");
                MessagingCenter.Unsubscribe<CompanyPage>(this, "ShowLogPage");
                DeviceDisplay.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
            }
            else
            {
                // The display handler is attached each time a non-null parent is set.
                Xamarin.Essentials.DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            }
        }

        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // Changes before the first OnAppearing are ignored, because the buttons and drawer are
            // not set up yet.
            if (!pageLoaded)
                return;

            var display = e.DisplayInfo;

            // An open drawer is closed first, so it is not left at a stale height after the resize
            // below.
            if (navigationDrawer.IsOpen)
                navigationDrawer.ToggleDrawer();

            InitDrawerHeight();

            // Strictly above 500, so at exactly 500 the drawer keeps the 430 that InitDrawerHeight
            // set. For example, at 800 units with Cegkivonat active it becomes 480; with Report
            // active it stays 430.
            if ((display.Height / display.Density) > 500)
            {
                foreach (var childBtn in FunctionMenuButtonsLayout.Children)
                {
                    FunctionMenuButtonViewModel bindingContext = (childBtn.BindingContext as FunctionMenuButtonViewModel);
                    if (bindingContext.Status == FunctionMenuButtonStatusEnum.active)
                    {
                        if (bindingContext.Id == FunctionButtonIdEnum.Kapcsolati_halo || bindingContext.Id == FunctionButtonIdEnum.Idovonal || bindingContext.Id == FunctionButtonIdEnum.Cegkivonat || bindingContext.Id == FunctionButtonIdEnum.Cegtortenet)
                        {
                            _drawerHeight = 480;
                            Submenu.DrawerHeight = _drawerHeight;
                        }
                    }
                }
            }

            // Only active buttons are acted on. The four static-page tabs get OrientationChanged
            // through the instance field their view type exposes, while the network and timeline
            // tabs are rebuilt through their reload methods.
            foreach (var childBtn in FunctionMenuButtonsLayout.Children)
            {
                FunctionMenuButtonViewModel bindingContext = (childBtn.BindingContext as FunctionMenuButtonViewModel);
                if (bindingContext.Status == FunctionMenuButtonStatusEnum.active)
                {
                    switch (bindingContext.Id)
                    {
                        case FunctionButtonIdEnum.Cegkivonat:
                            Melleno.Views.Company.Cegkivonat.myCegkivonatPage.OrientationChanged();
                            break;
                        case FunctionButtonIdEnum.Cegtortenet:
                            Melleno.Views.Company.Cegtortenet.myCegtortenetPage.OrientationChanged();
                            break;
                        case FunctionButtonIdEnum.Report:
                            Melleno.Views.Company.Riport.myRiportPage.OrientationChanged();
                            break;
                        case FunctionButtonIdEnum.Cegelemzes:
                            Melleno.Views.Company.Cegelemzes.myCegelemzesPage.OrientationChanged();
                            break;
                        case FunctionButtonIdEnum.Kapcsolati_halo:
                            ReloadKapcsHaloMenu();
                            break;
                        case FunctionButtonIdEnum.Idovonal:
                            ReloadIdovonalMenu();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fire-and-forget: the caller does not wait for the buttons. Any exception from
        /// ShowButtons is discarded apart from hiding the activity indicator on the main thread.
        /// </summary>
        private void LoadContent(string name, string address, int status, string id)
        {

            Task.Factory.StartNew(async () =>
            {
                try
                {
                    await ShowButtons(name, address, status, id);
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ActivityIndicator.IsVisible = false;
                    });
                }
                return;
            });
        }

        private void GetData()
        {
            // The contact data of the company shown before does not carry over to this one.
            contactFormResponse = new ApiResponse<ContactFormLightResponse>();
            // The product lookup runs in the background, and the code below continues at once
            // without waiting for it.
            Task.Factory.StartNew(async () =>
            {
                //Run inapp consume in case it was not set correctly on a Premium subscriber account
                await InAppHelper.TryConsume("", _dependencyContainer);

                Preferences.Get("LastUsedUserName", "");

                // Products are requested for the company's CID, which is the same id the
                // constructor stored in Id.
                AvailableInAppProducts = await _dependencyContainer.Client.GetAvailableProductsByCompany(new GetAvailableProductsByCompanyRequest
                {
                    companyId = Company.CompanyObject.CID
                });

                HasInAppProducts = (AvailableInAppProducts != null && AvailableInAppProducts.Response != null && AvailableInAppProducts.Response.list != null
                                            && AvailableInAppProducts.Response.list.Count > 0);

                if (HasInAppProducts)
                {
                    // An invalid response returns before the colour change, so the button keeps
                    // its default colour. ValidResponseChecker receives the activity indicator
                    // along with the response text.
                    if (!ValidResponseChecker.Check(AvailableInAppProducts.Response.valid, AvailableInAppProducts.Response.text, ActivityIndicator))
                        return;

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Highlights the products button with the LoginGreenColor resource when
                        // products exist.
                        ShowAvailableInAppProductsButton.BackgroundColor = (Color)Application.Current.Resources["LoginGreenColor"];
                    });
                }
                return;
            });

            // Non-premium users skip the contact lookup and the menu greying below; only the
            // product check above runs for them.
            if (App.CurrentUser.IsNotPremium)
                return;

            Task.Factory.StartNew(async () =>
            {
                try
                {
                    //Beérkezett adatok lekérése
                    ApiResponse<ContactFormLightResponse> response = await _dependencyContainer.Client.GetContactFormLight(Id);

                    // A failed or empty response leaves contactFormResponse empty, as GetData set it.
                    if (response.WasSuccessful && response.Response != null)
                    {
                        contactFormResponse = response;
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogError("Get data for submenu on CompanyPage (GetContactForm) ERROR", "GetData");
                    }

                    // Each of the four checks greys one menu entry (email, phone, web, share)
                    // whose data is missing. For example, a response with emails and phones but
                    // null Webs greys only the web entry.
                    if (App.CurrentUser.IsNotPremium || contactFormResponse == null || contactFormResponse.Response == null || contactFormResponse.Response.Emails == null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            EmailMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            EmailMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            // The "(Premium)" suffix is added only where PremiumHider allows
                            // premium wording; otherwise only the colour changes.
                            if (PremiumHider.IsVisible())
                                EmailMenuText.Text = AppResources.EmailAddressWithCapitalE + " (" + AppResources.PremiumCapital + ")";
                        });
                    }

                    if (App.CurrentUser.IsNotPremium || contactFormResponse == null || contactFormResponse.Response == null || contactFormResponse.Response.Phones == null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            PhoneMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            PhoneMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            if (PremiumHider.IsVisible())
                                PhoneMenuText.Text = AppResources.Phone + " (" + AppResources.PremiumCapital + ")";
                        });
                    }

                    if (App.CurrentUser.IsNotPremium || contactFormResponse == null || contactFormResponse.Response == null || contactFormResponse.Response.Webs == null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            WebMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            WebMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            if (PremiumHider.IsVisible())
                                WebMenuText.Text = AppResources.OpenWebpage + " (" + AppResources.PremiumCapital + ")";
                        });
                    }

                    // Sharing depends on optenlink, not on a contact list.
                    if (App.CurrentUser.IsNotPremium || contactFormResponse == null || contactFormResponse.Response == null || contactFormResponse.Response.optenlink == null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShareMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            ShareMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                            if (PremiumHider.IsVisible())
                                ShareMenuText.Text = AppResources.Share + " (" + AppResources.PremiumCapital + ")";
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged with the company id and stack trace, and any entries
                    // not yet greyed keep their current look.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace, "GetData");
                }
                return;
            });
        }

        /// <summary>
        /// Builds one tab button around a new view model carrying the name, icon, status and id
        /// that ShowTab and the display handler later read from BindingContext.
        /// </summary>
        private FunctionMenuButton AddFunctionButton(string newName, string newIcon, FunctionMenuButtonStatusEnum newStatus, FunctionButtonIdEnum newId)
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                // The tapped view arrives as sender, the same kind of argument ShowTab passes, so
                // taps and ShowTab messages share MenuButtonClicked.
                MenuButtonClicked(s);
            };
            FunctionMenuButton functionButton = new FunctionMenuButton(new FunctionMenuButtonViewModel(newName, newIcon, newStatus, newId));
            functionButton.GestureRecognizers.Add(tapGestureRecognizer);
            return functionButton;
        }
    }
}
