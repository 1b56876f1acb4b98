/*
 * Downloads a purchased document into the app cache and then either opens it by type or hands it
 * to the share sheet. Both methods build the cache path from title and extension, fetch the bytes
 * on a background task, and stop on either of two refusals: the response's own valid flag, or a
 * JSON body inside the file bytes. They then write the file and queue all UI work on the main
 * thread. Both are async void and report failures only to the logger, so a caller cannot tell
 * whether anything was opened or shared.
 */
using System.IO;
using System.Threading.Tasks;
using Melleno.Models.ApiModels;
using Melleno.Pages.Company;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Text;

using Newtonsoft.Json;
using System;
using Melleno.Resx;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Holds no state. The two methods share only the cache path, so Open and ShareDocument for the
    /// same title and extension write the same file, and each download overwrites the last.
    /// </summary>
    public class PurchasedDocumentHelper
    {
        /// <summary>
        /// Downloads a purchased document to the cache as title.extension and opens it by type;
        /// async void, so errors are only logged.
        /// </summary>
        public static async void Open(string title, string extension, DependencyContainer _dependencyContainer, int productId, string file_index, Page page)
        {
            try
            {
                // For example, title "Report" and extension "pdf" give "Report.pdf"; the title is
                // used exactly as passed.
                string filename = title + "." + extension;
                // The cache directory is used, so the file is kept only as long as the platform
                // keeps cached files.
                var file = Path.Combine(FileSystem.CacheDirectory, filename);

                // The outer await finishes as soon as the inner lambda starts, so the outer catch
                // does not see download errors.
                await Task.Factory.StartNew(async () =>
                {
                    // This try covers the download, the refusal checks, the write and the queuing;
                    // anything thrown here is logged at the catch below.
                    try
                    {
                        var result = await _dependencyContainer.Client.GetPurchasedDocument(productId, file_index);
                        // If any of these four checks fails, nothing is written, nothing opens and
                        // no alert is shown.
                        if (result != null && result.WasSuccessful && result.Response != null && result.Response.FileContent != null)
                        {
                            try
                            {
                                // When Check returns false, the lambda returns before the write,
                                // so the second check below is never reached and nothing opens.
                                if (!ValidResponseChecker.Check(result.Response.valid, result.Response.text))
                                {
                                    return;
                                }
                                // Decodes the bytes as text to detect a JSON refusal; real
                                // documents rarely contain both words, and any parse error is
                                // swallowed so the file is still saved.
                                string content = System.Text.Encoding.Default.GetString(result.Response.FileContent);
                                if (content.Contains("valid") && content.Contains("text"))
                                {
                                    var json = Newtonsoft.Json.JsonConvert.DeserializeObject<OnlyValidJson>(content);
                                    // Only an explicit valid of false stops here; a body that
                                    // parses with valid true is saved and opened like any other
                                    // document.
                                    if (!json.valid)
                                    {
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            try
                                            {
                                                // The server's text is preferred; an empty or null
                                                // text falls back to the generic "cannot view"
                                                // resource.
                                                if (json.text != null && json.text != "")
                                                {
                                                    ShowAlert.DisplayAlert("", json.text, "OK", false);
                                                }
                                                else
                                                {
                                                    ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK", false);
                                                }
                                            }
                                            catch (Exception exc)
                                            {
                                                // Alert errors are logged with productId, while the
                                                // download errors below are logged with file_index.
                                                _dependencyContainer.LoggerClass.LogError("productId: " + productId + Environment.NewLine + exc.StackTrace, "Open");
                                            }
                                        });
                                        // Returning skips both the write and the open, so a
                                        // refused document leaves no file in the cache.
                                        return;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Runs on the background task and replaces any existing file of the
                            // same name.
                            File.WriteAllBytes(file, result.Response.FileContent);
                        }
                        // The file opens only when the download succeeded and was written above.
                        if (result != null && result.WasSuccessful && result.Response != null && result.Response.FileContent != null)
                        {
                            // The lambda is async but awaits nothing, and the PushAsync calls are
                            // not awaited, so navigation errors are not caught by the catch at the
                            // end of the lambda.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // pdf and doc both open in PdfViewerPage.
                                if (extension.ToLower().Equals("pdf"))
                                {
                                    page.Navigation.PushAsync(new PdfViewerPage(_dependencyContainer, file, title, extension));
                                }
                                else if (extension.ToLower().Equals("doc"))
                                {
                                    page.Navigation.PushAsync(new PdfViewerPage(_dependencyContainer, file, title, extension));
                                }
                                else if (extension.ToLower().Equals("xlsx") || extension.ToLower().Equals("xls"))
                                {
                                    try
                                    {
                                        // Launcher errors surface asynchronously on the queued
                                        // call, so this catch and its web-view fallback rarely see
                                        // them.
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            // OpenAsync is not awaited; it asks the platform to
                                            // open the cached file in another app.
                                            Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(file) });
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        // The fallback shows the raw bytes as text, so a
                                        // spreadsheet appears as decoded binary rather than a
                                        // table.
                                        page.Navigation.PushAsync(new WebContentViewerPage(_dependencyContainer, Encoding.Default.GetString(result.Response.FileContent)));
                                    }
                                }
                                else
                                {
                                    // Other types are shown as text decoded with Encoding.Default.
                                    page.Navigation.PushAsync(new WebContentViewerPage(_dependencyContainer, Encoding.Default.GetString(result.Response.FileContent)));
                                }
                            });
                        }
                    }
                    catch (Exception exc)
                    {
                        // Logs only the stack trace; the outer catch below also logs the message.
                        _dependencyContainer.LoggerClass.LogError("file_index: " + file_index + Environment.NewLine + exc.StackTrace, "Open");
                    }
                });
            }
            catch (Exception exc)
            {
                // Reached only by errors in building the path or scheduling the task, since the
                // inner lambda's errors are caught inside it.
                _dependencyContainer.LoggerClass.LogError("file_index: " + file_index + Environment.NewLine + exc.Message + " " + exc.StackTrace, "Open");
            }
        }

        /// <summary>
        /// Same download and refusal handling as Open, then hands the cached file to the system
        /// share sheet.
        /// </summary>
        public static async void ShareDocument(string title, string extension, DependencyContainer _dependencyContainer, int productId, string file_index, Page page)
        {
            try
            {
                string filename = title + "." + extension;
                var file = Path.Combine(FileSystem.CacheDirectory, filename);

                // As in Open, this await ends as soon as the inner lambda starts, so errors raised
                // after that point are handled only by the inner catch.
                await Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var result = await _dependencyContainer.Client.GetPurchasedDocument(productId, file_index);
                        if (result != null && result.WasSuccessful && result.Response != null && result.Response.FileContent != null)
                        {
                            try
                            {
                                // A refusal returns before the write, so nothing is shared.
                                if (!ValidResponseChecker.Check(result.Response.valid, result.Response.text))
                                {
                                    return;
                                }
                                // The same text check as Open: bytes containing both words are
                                // parsed as a possible refusal, and any parse error falls through
                                // to the write.
                                string content = System.Text.Encoding.Default.GetString(result.Response.FileContent);
                                if (content.Contains("valid") && content.Contains("text"))
                                {
                                    var json = Newtonsoft.Json.JsonConvert.DeserializeObject<OnlyValidJson>(content);
                                    if (!json.valid)
                                    {
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            try
                                            {
                                                if (json.text != null && json.text != "")
                                                {
                                                    ShowAlert.DisplayAlert("", json.text, "OK", false);
                                                }
                                                else
                                                {
                                                    ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK", false);
                                                }
                                            }
                                            catch (Exception exc)
                                            {
                                                // Errors raised while showing the alert are tagged
                                                // with this method's name, not with Open.
                                                _dependencyContainer.LoggerClass.LogError("productId: " + productId + Environment.NewLine + exc.StackTrace, "ShareDocument");
                                            }
                                        });
                                        // Returning here skips both the write and the share sheet.
                                        return;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Overwrites any earlier copy, including one written by Open for the
                            // same title and extension.
                            File.WriteAllBytes(file, result.Response.FileContent);
                        }
                        // As in Open, the file is shared only when it was downloaded and written.
                        if (result != null && result.WasSuccessful && result.Response != null && result.Response.FileContent != null)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // The request title comes from resources; the shared file is the
                                // cached copy written above.
                                var request = new ShareFileRequest();
                                request.Title = AppResources.Share;
                                request.File = new ShareFile(file);
                                // RequestAsync is not awaited, so a failure in the share sheet
                                // never reaches the catch below.
                                Share.RequestAsync(request);
                            });
                        }
                    }
                    catch (Exception exc)
                    {
                        // As in Open, only the stack trace is logged here, now tagged with
                        // ShareDocument.
                        _dependencyContainer.LoggerClass.LogError("file_index: " + file_index + Environment.NewLine + exc.StackTrace, "ShareDocument");
                    }
                });
            }
            catch (Exception exc)
            {
                _dependencyContainer.LoggerClass.LogError("file_index: " + file_index + Environment.NewLine + exc.Message + " " + exc.StackTrace, "ShareDocument");
            }
        }
    }
}
