/*
 * Loads one contact record by its id and fills six layouts with labels for phones, faxes, emails,
 * websites, a manager and a headquarters address. The constructor stores its arguments, sends
 * analytics, builds the XAML and then starts GetData without waiting for it. GetData calls the API
 * client on a background task and queues all view building onto the main thread. Most entries get
 * a tap action: dial, copy to clipboard, compose mail, open a browser or open a map. A missing or
 * empty value shows a single "-". The spinner is hidden and MainContent revealed only after every
 * section has been built.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Kapcsolattartasi_adatlap : ContentView
    {
        DependencyContainer _dependencyContainer;
        Page page;
        /// <summary>
        /// Contact id passed to GetContactForm and written into every error log entry, so failures
        /// can be traced to the record that caused them.
        /// </summary>
        string Id = "";
        /// <summary>
        /// The constructor returns before any data arrives, because GetData is async void and is
        /// not awaited; the view first shows only what the XAML defines, and results are added
        /// later on the main thread.
        /// </summary>
        public Kapcsolattartasi_adatlap(DependencyContainer dependencyContainer, Page p, string id)
        {
            _dependencyContainer = dependencyContainer;
            Id = id;
            page = p;
            // Registers the screen name first so the following PageLoaded event is attributed to
            // this screen.
            Analytics.SetCurrentScreen("Kapcsolattartási adatlap");
            Analytics.LogEvent("PageLoaded");
            // Must run before GetData, since the queued UI work uses the named XAML elements such
            // as ActivityIndicator, PhoneLayout and MainContent, which InitializeComponent
            // creates.
            InitializeComponent();
            GetData();
        }

        private async void GetData()
        {
            // StartNew with an async lambda produces a nested task, so this await finishes once
            // the lambda reaches its first await, not when the request completes; every error is
            // therefore handled inside the lambda rather than by the caller.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Runs on a thread-pool thread, so nothing here may touch the view directly
                    // until it is marshalled below.
                    ApiResponse<ContactFormResponse> response = await _dependencyContainer.Client.GetContactForm(Id);
                    // Both conditions must hold; a failed call or a successful call with no body
                    // falls through to the generic error log further down.
                    if (response.WasSuccessful && response.Response != null)
                    {
                        // Layout children and gesture handlers are changed only on the UI thread;
                        // this call only queues the work, so exceptions thrown inside it are
                        // caught by the inner catch, not the outer one.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // The checker receives the response's valid flag, its text and the
                                // spinner; when it returns false every layout stays empty and
                                // MainContent is never made visible.
                                if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                                {
                                    return;
                                }

                                // A null list and an empty list are treated alike: either produces
                                // one "-" label instead of tappable entries.
                                if (response.Response.Phones != null && response.Response.Phones.Count > 0)
                                {
                                    // Each iteration of the foreach gets its own item variable, so
                                    // every tap handler keeps its own value; with two numbers,
                                    // tapping the second label dials the second number, not the
                                    // last one seen.
                                    foreach (string item in response.Response.Phones)
                                    {
                                        Label l = new()
                                        {
                                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                            HorizontalTextAlignment = TextAlignment.Center,
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Text = item
                                        };
                                        TapGestureRecognizer tapGestureRecognizer = new();
                                        // OpenAsync is not awaited, so the catch only covers
                                        // synchronous failures such as the Uri constructor
                                        // rejecting a malformed string; a fault in the returned
                                        // task goes unobserved.
                                        tapGestureRecognizer.Tapped += (s, e) =>
                                        {
                                            try
                                            {
                                                Launcher.OpenAsync(new Uri($"tel:{item}"));
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        };
                                        l.GestureRecognizers.Add(tapGestureRecognizer);
                                        PhoneLayout.Children.Add(l);
                                    }
                                }
                                else
                                {
                                    PhoneLayout.Children.Add(new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = "-"
                                    });
                                }

                                // Fax entries follow the same null-or-empty rule as phones but
                                // copy the value instead of launching anything.
                                if (response.Response.Faxes != null && response.Response.Faxes.Count > 0)
                                {
                                    foreach (string item in response.Response.Faxes)
                                    {
                                        Label l = new()
                                        {
                                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                            HorizontalTextAlignment = TextAlignment.Center,
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Text = item
                                        };
                                        TapGestureRecognizer tapGestureRecognizer = new();
                                        // SetTextAsync is not awaited, so the confirmation alert
                                        // is shown right away, without waiting for the copy to
                                        // finish.
                                        tapGestureRecognizer.Tapped += (s, e) =>
                                        {
                                            try
                                            {
                                                Clipboard.SetTextAsync(item);
                                                ShowAlert.DisplayAlert("", AppResources.CopiedToClipboard, "OK", false);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        };
                                        l.GestureRecognizers.Add(tapGestureRecognizer);
                                        FaxLayout.Children.Add(l);
                                    }
                                }
                                else
                                {
                                    FaxLayout.Children.Add(new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = "-"
                                    });
                                }

                                // Emails follow the same null-or-empty rule as phones and faxes.
                                if (response.Response.Emails != null && response.Response.Emails.Count > 0)
                                {
                                    foreach (string item in response.Response.Emails)
                                    {
                                        Label l = new()
                                        {
                                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                            HorizontalTextAlignment = TextAlignment.Center,
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Text = item
                                        };
                                        TapGestureRecognizer tapGestureRecognizer = new();
                                        // The address is placed after the mailto: scheme
                                        // unchanged, so the mail client opens a new message to
                                        // that single recipient.
                                        tapGestureRecognizer.Tapped += (s, e) =>
                                        {
                                            try
                                            {
                                                Launcher.OpenAsync(new Uri($"mailto:{item}"));
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        };
                                        l.GestureRecognizers.Add(tapGestureRecognizer);
                                        EmailLayout.Children.Add(l);
                                    }
                                }
                                else
                                {
                                    EmailLayout.Children.Add(new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = "-"
                                    });
                                }

                                // Websites follow the same null-or-empty rule as the other lists.
                                if (response.Response.Webs != null && response.Response.Webs.Count > 0)
                                {
                                    foreach (string item in response.Response.Webs)
                                    {
                                        Label l = new()
                                        {
                                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                            HorizontalTextAlignment = TextAlignment.Center,
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Text = item
                                        };
                                        TapGestureRecognizer tapGestureRecognizer = new();
                                        tapGestureRecognizer.Tapped += (s, e) =>
                                        {
                                            try
                                            {
                                                if (item.StartsWith("http"))
                                                {
                                                    // External mode hands the address to the system
                                                    // browser instead of an in-app browser view.
                                                    Browser.OpenAsync(new Uri(item), BrowserLaunchMode.External);
                                                }
                                                else
                                                {
                                                    Browser.OpenAsync(new Uri("http://" + item), BrowserLaunchMode.External);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Only the website handler reports the problem to
                                                // the user, showing the entry and the exception
                                                // message; the other handlers ignore their failures.
                                                ShowAlert.DisplayAlert("", item + " : " + ex.Message, "OK", false);
                                            }
                                        };
                                        l.GestureRecognizers.Add(tapGestureRecognizer);
                                        WebLayout.Children.Add(l);
                                    }
                                }
                                else
                                {
                                    WebLayout.Children.Add(new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = "-"
                                    });
                                }

                                // Empty string is treated like null, so a blank manager shows "-";
                                // this entry has no tap action.
                                if (response.Response.Manager != null && response.Response.Manager != "")
                                {
                                    Label l = new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = response.Response.Manager
                                    };
                                    ContactLayout.Children.Add(l);
                                }
                                else
                                {
                                    ContactLayout.Children.Add(new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = "-"
                                    });
                                }

                                // The headquarters text is read again from the captured response
                                // each time the handler runs, and the same null-or-empty rule
                                // applies.
                                if (response.Response.Headquaters != null && response.Response.Headquaters != "")
                                {
                                    Label l = new()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = response.Response.Headquaters
                                    };
                                    TapGestureRecognizer tapGestureRecognizer = new();
                                    tapGestureRecognizer.Tapped += (s, e) =>
                                    {
                                        try
                                        {
                                            // Only iOS and Android are handled; on any other
                                            // platform a tap does nothing.
                                            if (Device.RuntimePlatform == Device.iOS)
                                            {
                                                // iOS gets an Apple Maps web link whose q parameter
                                                // is the headquarters text, which the system can
                                                // route to the Maps app.
                                                Launcher.OpenAsync("http://maps.apple.com/?q=" + response.Response.Headquaters);
                                            }
                                            else if (Device.RuntimePlatform == Device.Android)
                                            {
                                                // Android gets a geo: URI; the 0,0 coordinates are
                                                // placeholders and the q parameter tells the maps
                                                // app to search for the address text.
                                                Launcher.OpenAsync("geo:0,0?q=" + response.Response.Headquaters);
                                            }
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    };
                                    l.GestureRecognizers.Add(tapGestureRecognizer);
                                    HeadquartersLayout.Children.Add(l);
                                }
                                else
                                {
                                    HeadquartersLayout.Children.Add(new Label()
                                    {
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        Text = "-"
                                    });
                                }

                                // Reached only after all six sections were built; stopping and
                                // hiding the spinner before showing MainContent keeps the two from
                                // being visible together.
                                ActivityIndicator.IsRunning = false;
                                ActivityIndicator.IsVisible = false;
                                MainContent.IsVisible = true;
                                // Animates MainContent's Opacity to 1 over 250 ms; the returned
                                // task is not awaited, so the method ends while the fade is still
                                // running.
                                MainContent.FadeTo(1, 250);
                            }
                            catch (Exception ex)
                            {
                                // An exception partway through leaves the sections built so far,
                                // the spinner still running and MainContent hidden; only the id
                                // and stack trace are logged.
                                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                            }
                        });
                        // Returning here skips the generic error log, because the success path has
                        // already handed its work to the main thread.
                        return;
                    }

                    // Logged when the call returned without throwing but failed or had no body;
                    // the id is not included in this message.
                    _dependencyContainer.LoggerClass.LogError("GetContactForm ERROR");
                }
                catch (Exception ex)
                {
                    // Catches exceptions from GetContactForm itself or from the checks before the
                    // main-thread work is queued, and logs them in the same id-plus-stack-trace
                    // format as the inner catch.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                }
            });
        }

    }
}
