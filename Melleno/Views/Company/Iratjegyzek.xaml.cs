/*
 * Builds a paged list of a company's register entries and opens a tapped entry's document. The
 * constructor stores the client container, host page and company id, then starts GetData, which
 * fetches the whole list once and renders the first ten entries into a fresh listStackLayout. A
 * load-more button carries the response object as its BindingContext, and that object's index
 * field holds the paging position between clicks. AddListElem is shared by both paths and always
 * appends to the current listStackLayout. Tapping an entry's title downloads the file, writes it
 * to the cache directory and pushes a viewer page.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Iratjegyzek : ContentView
    {
        /// <summary>
        /// Source of the API client and logger used for every request and error report.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Company id used for both the register request and every log message.
        /// </summary>
        private string Id = "";
        /// <summary>
        /// Container that AddListElem appends to; GetData replaces it before the first entry is
        /// added, so later pages land in the same container.
        /// </summary>
        StackLayout listStackLayout = new StackLayout();
        /// <summary>
        /// Host page whose Navigation stack receives the viewer pages.
        /// </summary>
        Page page;

        public Iratjegyzek(DependencyContainer dependencyContainer, Page p, string id)
        {
            // The fields are assigned before GetData starts, because its background work reads
            // them.
            _dependencyContainer = dependencyContainer;
            Id = id;
            page = p;
            // Records the screen name and a load event before the UI is built.
            Analytics.SetCurrentScreen("Iratjegyzék");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            // GetData is async void, so the constructor returns without waiting for the list to
            // arrive.
            GetData();
        }

        /// <summary>
        /// StartNew with an async lambda yields a nested task, and awaiting it only waits until the
        /// lambda reaches its first await. The request therefore runs in the background, and every
        /// UI change is marshalled back with BeginInvokeOnMainThread.
        /// </summary>
        private async void GetData()
        {
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    var response = await _dependencyContainer.Client.GetCompanyRegister(Id);
                    // A failed call or a null body takes the else branch, which logs the failure
                    // and shows the no-documents alert.
                    if (response.WasSuccessful && (response.Response != null))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // When the checker rejects the response, no list is built and the
                            // method stops here.
                            if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                            {
                                return;
                            }
                            try
                            {
                                // A new container is created on each load, so AddListElem must not
                                // run before this assignment.
                                listStackLayout = new StackLayout() { Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

                                // Math.Min keeps GetRange within bounds: with 4 entries it takes
                                // GetRange(0, 4), and with 23 it takes GetRange(0, 10).
                                foreach (var listElem in response.Response.list.GetRange(0, Math.Min(10, response.Response.list.Count)))
                                {
                                    AddListElem(listElem);
                                }

                                MainContent.Children.Add(listStackLayout);
                                // Stores the paging position on the response object itself, which
                                // the load-more button reads through its BindingContext. It is set
                                // to 10 even for shorter lists, but the button is only created
                                // when the list has more than 10 entries.
                                response.Response.index = 10;

                                if (response.Response.list.Count > 10)
                                {
                                    // The button carries the response as BindingContext, so the
                                    // click handler needs no field to find the list or its
                                    // position.
                                    SfButton loadMoreButton = new SfButton
                                    {
                                        Text = AppResources.LoadMore,
                                        BindingContext = response.Response,
                                        BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                        TextColor = Color.White,
                                        FontSize = 18,
                                        FontFamily = Device.RuntimePlatform == Device.iOS ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#"
                                    };
                                    loadMoreButton.Clicked += LoadMoreButtonClicked;
                                    MainContent.Children.Add(loadMoreButton);
                                }

                                // The spinner is hidden and the content faded in only after all
                                // entries and the button are in place.
                                ActivityIndicator.IsRunning = false;
                                ActivityIndicator.IsVisible = false;
                                MainContent.IsVisible = true;
                                MainContent.FadeTo(1, 250, null);
                            }
                            catch (Exception ex)
                            {
                                // Catches errors raised while building the UI and logs them with
                                // the company id.
                                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                            }
                        });
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogError("Iratjegyzek api call ERROR");
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                ActivityIndicator.IsVisible = false;
                                // The alert text reports that there is no document, whatever
                                // caused the failure.
                                ShowAlert.DisplayAlert(AppResources.ErrorMessage, AppResources.ThereIsNoDocumentInTheDocumentList, "OK");
                            }
                            catch (Exception ex)
                            {
                                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Catches errors from the request itself, which would otherwise be lost inside
                    // the background task.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Appends the next page of up to ten entries. For 23 entries, the first click takes
        /// GetRange(10, 10) and moves index to 20. The second click takes GetRange(20, 3), moves
        /// index to 23 and hides the button.
        /// </summary>
        private void LoadMoreButtonClicked(object sender, EventArgs ev)
        {
            try
            {
                SfButton b = sender as SfButton;
                CompanyRegisterResponse companyRegisterList = b.BindingContext as CompanyRegisterResponse;
                // Adds nothing once index has reached the end of the list.
                if (companyRegisterList.list.Count > companyRegisterList.index)
                {
                    foreach (var listElem in companyRegisterList.list.GetRange(companyRegisterList.index, Math.Min(10, companyRegisterList.list.Count - companyRegisterList.index)))
                    {
                        AddListElem(listElem);
                    }
                    // Advances by the same count that was just rendered, so index never passes
                    // Count.
                    companyRegisterList.index += Math.Min(10, companyRegisterList.list.Count - companyRegisterList.index);
                    if (companyRegisterList.index >= companyRegisterList.list.Count)
                    {
                        b.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one entry as a stack of date, tappable title, megjelenes and info labels, then
        /// appends it to listStackLayout.
        /// </summary>
        private void AddListElem(CompanyRegisterListElem listElem)
        {
            StackLayout listElemStack = new StackLayout
            {
                Spacing = 0
            };

            // The datum line is limited to one line of text.
            Label datumLabel = new Label
            {
                Text = listElem.datum,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"],
                VerticalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(20, 0, 10, 0),
                MaxLines = 1,
                LineHeight = 1,
                FontSize = 15
            };
            listElemStack.Children.Add(datumLabel);

            // The title is the only tappable part of an entry; the recognizer is attached further
            // down.
            Label title = new Label
            {
                Text = listElem.title,
                Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                Margin = new Thickness(20, 3, 10, 3),
                VerticalTextAlignment = TextAlignment.Center
            };


            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            // Each tap downloads the entry's file again and overwrites the cached copy with the
            // same name.
            tapGestureRecognizer.Tapped += async (s, e) =>
            {
                try
                {
                    // The file name comes from the title and extension, cleaned by ToFileName so
                    // it can be used as a path in the cache directory.
                    var fileName = ToFileName(listElem.title + "." + listElem.extension);
                    var file = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, fileName);
                    await Task.Factory.StartNew(async () =>
                    {
                        try
                        {
                            ApiResponse<FileResponse> fileContent;
                            // The file is requested by the entry's primary_key and type, not by
                            // the company id.
                            fileContent = await _dependencyContainer.Client.GetCompanyRegister(listElem.primary_key, listElem.type);
                            if (fileContent != null && fileContent.WasSuccessful)
                            {
                                if (fileContent.Response != null)
                                {
                                    if (fileContent.Response.FileContent != null)
                                    {
                                        try
                                        {
                                            if (!ValidResponseChecker.Check(fileContent.Response.valid, fileContent.Response.text, ActivityIndicator))
                                            {
                                                return;
                                            }
                                            // The payload is decoded with the platform default
                                            // encoding. It is only treated as an error reply when
                                            // the text contains both "valid" and "text".
                                            var responseString = System.Text.Encoding.Default.GetString(fileContent.Response.FileContent);
                                            if (responseString.Contains("valid") && responseString.Contains("text"))
                                            {
                                                // If the bytes are not JSON, the exception is
                                                // swallowed and the file is still written below.
                                                var json = JsonConvert.DeserializeObject<OnlyValidJson>(responseString);
                                                // An explicit valid=false shows the server's text,
                                                // or a generic message when that text is empty, and
                                                // returns before anything is written or opened.
                                                if (json.valid == false)
                                                {
                                                    Device.BeginInvokeOnMainThread(() =>
                                                    {
                                                        try
                                                        {
                                                            if (json.text != null && json.text != "")
                                                            {
                                                                ShowAlert.DisplayAlert("", json.text, "OK");
                                                            }
                                                            else
                                                            {
                                                                ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK");
                                                            }
                                                            ActivityIndicator.IsVisible = false;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                                                        }
                                                    });
                                                    return;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // Runs for any file content that was not rejected above,
                                        // including content that failed JSON parsing.
                                        File.WriteAllBytes(file, fileContent.Response.FileContent);
                                    }
                                }
                            }
                            // Repeats the null and success checks so navigation only happens when
                            // there was file content to write.
                            if (fileContent != null && fileContent.WasSuccessful && fileContent.Response != null && fileContent.Response.FileContent != null)
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // Extensions are compared in lower case, so "PDF" and "pdf"
                                    // both match.
                                    if (listElem.extension.ToLower().Equals("pdf"))
                                    {
                                        await page.Navigation.PushAsync(new PdfViewerPage(_dependencyContainer, file, listElem.title, listElem.extension));
                                    }
                                    else if (listElem.extension.ToLower().Equals("doc"))
                                    {
                                        // doc files go to the same viewer page as pdf, using the
                                        // cached file path.
                                        await page.Navigation.PushAsync(new PdfViewerPage(_dependencyContainer, file, listElem.title, listElem.extension));
                                    }
                                    else
                                    {
                                        // Any other extension is shown by passing the decoded text
                                        // itself rather than the written file.
                                        await page.Navigation.PushAsync(new WebContentViewerPage(_dependencyContainer, System.Text.Encoding.Default.GetString(fileContent.Response.FileContent)));
                                    }

                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Catches errors raised before the background task starts, such as in building
                    // the file path, and logs the message as well.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.Message + " " + ex.StackTrace);
                }
            };
            title.GestureRecognizers.Add(tapGestureRecognizer);
            listElemStack.Children.Add(title);

            Label megjelenesLabel = new Label
            {
                Text = listElem.megjelenes,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"],
                VerticalTextAlignment = TextAlignment.End,
                Margin = new Thickness(20, 0, 10, 0),
                LineHeight = 1,
                FontSize = 15
            };
            listElemStack.Children.Add(megjelenesLabel);

            // The info text is prefixed with a localized label and a colon.
            Label info = new Label
            {
                Text = AppResources.Injuction + ": " + listElem.info,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"],
                VerticalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(20, 0, 10, 15),
                LineHeight = 1,
                FontSize = 15
            };
            listElemStack.Children.Add(info);

            // The entry is added to whichever container listStackLayout holds at call time.
            listStackLayout.Children.Add(listElemStack);
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name on the current platform with '_',
        /// so a title such as "a/b" with extension "pdf" becomes "a_b.pdf" on platforms that reject
        /// '/'.
        /// </summary>
        private static string ToFileName(string name)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // Names made only of dots would refer to the current or parent folder. An empty title
            // and extension give ".", which becomes "_", and ".." becomes "__".
            if (name == "." || name == "..")
            {
                name = name.Replace('.', '_');
            }
            return name;
        }
    }
}
