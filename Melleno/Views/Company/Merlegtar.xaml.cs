/*
 * Shows a company's balance list as collapsible groups and opens a tapped file in a viewer page.
 * The constructor stores its dependencies and the id, logs screen analytics, sends MainContent to
 * the company page under "SetAccordion", and then starts GetData. GetData fetches the list on a
 * background task, groups the entries by datum and beadas, and builds one SfExpander per group on
 * the main thread. Each file row gets a recognizer from GetTapGestureRecognizer, which downloads
 * that file with the same Id, writes it under the cache directory through GetCacheFilePath and
 * pushes a viewer onto the navigation of the given page.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Newtonsoft.Json;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Expander;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Merlegtar : ContentView
	{
		private DependencyContainer _dependencyContainer;
		/// <summary>
		/// Id is sent with both the list request and the file request, and it is written into every
		/// error log line.
		/// </summary>
		readonly string Id = "";
		/// <summary>
		/// The navigation stack of this page receives the viewer pages pushed after a tap.
		/// </summary>
		Page page;
		public Merlegtar(DependencyContainer dependencyContainer, Page p, string id)
		{
			_dependencyContainer = dependencyContainer;
			Id = id;
			page = p;
			Analytics.SetCurrentScreen("Mérlegtár");
			Analytics.LogEvent("PageLoaded");
			// InitializeComponent assigns the XAML-named elements, so it must run before
			// MainContent is sent on the next line and before GetData touches MainContent and
			// ActivityIndicator.
			InitializeComponent();
			MessagingCenter.Send(CompanyPage.myCompanyPage, "SetAccordion", MainContent);
			// GetData is async void and is not awaited, so the constructor returns before any data
			// arrives.
			GetData();
		}

		private async void GetData()
		{
			// The request runs off the UI thread. All view work is posted back with
			// BeginInvokeOnMainThread, because Xamarin.Forms views must be changed on the main
			// thread.
			await Task.Factory.StartNew(async () =>
			{
				try
				{
					ApiResponse<BalancelistResponse> response = await _dependencyContainer.Client.GetBalanceList(Id);
					// If the call fails or Response is null, only an error is logged, and this
					// method leaves the activity indicator unchanged.
					if (response.WasSuccessful && response.Response != null)
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							try
							{
								// When Check returns false, no expanders are built and the rest of
								// this block is skipped.
								if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
									return;

								var items = new System.Collections.Generic.List<GroupedBalanceListElem>();
								foreach (BalancelistElem balancelistElem in response.Response.list)
								{
									// Each entry is matched against the existing groups by a
									// linear search on both datum and beadas. For example, entries
									// A/X, A/Y, A/X give two groups: A/X with two files in list
									// order, and A/Y with one file.
									GroupedBalanceListElem group = items.FirstOrDefault(b => b.datum == balancelistElem.datum && b.beadas == balancelistElem.beadas);
									if (group != null)
									{
										group.FileList.Add(balancelistElem);
									}
									else
									{
										GroupedBalanceListElem newItem = new GroupedBalanceListElem();
										newItem.datum = balancelistElem.datum;
										newItem.beadas = balancelistElem.beadas;
										newItem.FileList.Add(balancelistElem);
										items.Add(newItem);
									}
								}
								// Groups are ordered by datum descending, then by beadas
								// descending, using the default ordering of those members' types.
								var sortedItems = items.OrderByDescending(x => x.datum).ThenByDescending(y => y.beadas).ToList();
								foreach (GroupedBalanceListElem group in sortedItems)
								{
									SfExpander expander = new SfExpander
									{
										HeaderBackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"],
										IconColor = (Color)Application.Current.Resources["HeadingTextColor"],
										IsExpanded = false,
										DynamicSizeMode = DynamicSizeMode.WholeRow
									};

									StackLayout headingStack = new StackLayout { Spacing = 0 };
									Label datumLabel = new Label
									{
										Text = group.datum,
										Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
										VerticalTextAlignment = TextAlignment.End,
										Margin = new Thickness(20, 0, 10, 0),
										MaxLines = 1
									};
									headingStack.Children.Add(datumLabel);
									// The second header line shows beadas after the localized
									// Administration text.
									Label beadasLabel = new Label
									{
										Text = $"{Resx.AppResources.Administration}: {group.beadas}",
										Style = (Style)Application.Current.Resources["LabelNormalStyle"],
										TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"],
										VerticalTextAlignment = TextAlignment.Start,
										Margin = new Thickness(20, 0, 10, 10),
										MaxLines = 1,
										FontSize = 15
									};
									headingStack.Children.Add(beadasLabel);

									expander.Header = headingStack;
									// A group with an empty or null FileList gets no expander, so
									// it never reaches MainContent.
									if (group.FileList != null && group.FileList.Count > 0)
									{
										StackLayout contentStack = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
										foreach (BalancelistElem item in group.FileList)
										{
											Grid grid = new Grid
											{
												BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
												Padding = new Thickness(20, 0, 20, 10),
												ColumnSpacing = 20,
												RowSpacing = 0,
												VerticalOptions = LayoutOptions.CenterAndExpand,
												HorizontalOptions = LayoutOptions.FillAndExpand
											};
											// The grid has one auto-height row, a star column for
											// the name or title and an auto column for the
											// extension badge.
											grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
											grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
											grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

											// One recognizer is created per row and attached to
											// whichever label the row shows.
											TapGestureRecognizer tapGestureRecognizer = GetTapGestureRecognizer(item);
											//header
											if (item.nev != null && item.nev != "")
											{
												// A non-empty nev takes precedence: the row shows
												// only this label and no badge.
												Label headerLabel = new Label
												{
													Text = item.nev,
													Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
													TextColor = (Color)Application.Current.Resources["DarkBlueTextColor"],
													Margin = new Thickness(0, 5, 0, 5)
												};
												headerLabel.GestureRecognizers.Add(tapGestureRecognizer);
												grid.Children.Add(headerLabel, 0, 0);
											}
											else if (item.extension != null && item.title != null)
											{
												// Otherwise the row needs both extension and title.
												// If either is null, the grid is added empty and has
												// no tap target.
												SfBorder border = new SfBorder
												{
													BorderColor = (Color)Application.Current.Resources["NormalTextColor"],
													BorderWidth = 1,
													CornerRadius = 5,
													Margin = new Thickness(0, 5, 0, 5),
													Padding = new Thickness(5, 1, 5, 1),
													HorizontalOptions = LayoutOptions.Start,
													VerticalOptions = LayoutOptions.CenterAndExpand,
												};
												Label borderLabel = new Label
												{
													Text = item.extension,
													Style = (Style)Application.Current.Resources["LabelNormalStyle"],
													VerticalTextAlignment = TextAlignment.Center,
													LineHeight = 1
												};

												// The extension is compared in lower case.
												// Extensions other than pdf, doc and xls keep the
												// NormalTextColor border and the label style's
												// color.
												if (item.extension.ToLower().Equals("pdf"))
												{
													border.BorderColor = (Color)Application.Current.Resources["RedColor"];
													borderLabel.TextColor = (Color)Application.Current.Resources["RedColor"];
												}
												else if (item.extension.ToLower().Equals("doc"))
												{
													border.BorderColor = (Color)Application.Current.Resources["NormalTextColor"];
													borderLabel.TextColor = (Color)Application.Current.Resources["NormalTextColor"];
												}
												else if (item.extension.ToLower().Equals("xls"))
												{
													border.BorderColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
													borderLabel.TextColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
												}
												border.Content = borderLabel;
												// The badge goes in column 1 and the title in column
												// 0 of the single row.
												grid.Children.Add(border, 1, 0);

												Label label = new Label
												{
													Text = item.title,
													Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
													Margin = new Thickness(0, 5, 0, 5),
													MaxLines = 3
												};
												label.GestureRecognizers.Add(tapGestureRecognizer);
												grid.Children.Add(label, 0, 0);
											}
											contentStack.Children.Add(grid);
										}
										expander.Content = contentStack;
										MainContent.Children.Add(expander);
									}
								}

								// The loading indicator is hidden only after every group has been
								// added. MainContent then fades to full opacity over 250 ms.
								ActivityIndicator.IsRunning = false;
								ActivityIndicator.IsVisible = false;
								MainContent.IsVisible = true;
								MainContent.FadeTo(1, 250);
							}
							catch (Exception ex)
							{
								// Expanders added before an exception stay on screen. The error is
								// logged with Id and the stack trace.
								_dependencyContainer.LoggerClass.LogError($"Id: {Id}" + Environment.NewLine + ex.StackTrace);
							}
						});
					}
					else
					{
						_dependencyContainer.LoggerClass.LogError("Merlegtar api call ERROR");
					}
				}
				catch (Exception ex)
				{
					_dependencyContainer.LoggerClass.LogError($"Id: {Id}" + Environment.NewLine + ex.StackTrace);
				}
			});

		}

		/// <summary>
		/// Each tap on a row downloads the element's file again; taps never read a previously
		/// cached copy.
		/// </summary>
		private TapGestureRecognizer GetTapGestureRecognizer(BalancelistElem balancelistElem)
		{
			var tapGestureRecognizer = new TapGestureRecognizer();
			tapGestureRecognizer.Tapped += async (s, e) =>
			{
				try
				{
					// The name is title, a dot and extension, so "report" and "pdf" become
					// "report.pdf" before it is made safe for the file system.
					string filename = balancelistElem.title + "." + balancelistElem.extension;
					// If GetCacheFilePath throws, the outer catch logs the error and the tap has
					// no other effect.
					string file = GetCacheFilePath(filename);
					await Task.Factory.StartNew(async () =>
					{
						try
						{
							// The file is requested by Id, primary_key and datum.
							ApiResponse<FileResponse> r = await _dependencyContainer.Client.GetBalanceFile(Id, balancelistElem.primary_key, balancelistElem.datum);
							if (r != null && r.WasSuccessful && r.Response != null && r.Response.FileContent != null)
							{
								try
								{
									if (!ValidResponseChecker.Check(r.Response.valid, r.Response.text, ActivityIndicator))
										return;
									// The bytes are decoded as text to detect a JSON error reply
									// sent in place of the file.
									string content = System.Text.Encoding.Default.GetString(r.Response.FileContent);
									// Only content that contains both "valid" and "text" is
									// parsed. If valid is false, an alert shows json.text, or the
									// fallback text when it is empty, and nothing is written or
									// opened.
									if (content.Contains("valid") && content.Contains("text"))
									{
										OnlyValidJson json = JsonConvert.DeserializeObject<OnlyValidJson>(content);
										if (!json.valid)
										{
											Device.BeginInvokeOnMainThread(() =>
											{
												try
												{
													if (json.text != null && json.text != "")
														ShowAlert.DisplayAlert("", json.text, "OK");
													else
														ShowAlert.DisplayAlert("", Resx.AppResources.YouCannotViewThisPage, "OK");
													ActivityIndicator.IsVisible = false;
												}
												catch (Exception ex)
												{
													_dependencyContainer.LoggerClass.LogError($"Id: {Id}" + Environment.NewLine + ex.StackTrace);
												}
											});
											return;
										}
									}
								}
								catch (Exception)
								{
								}

								// If the JSON check above throws, the exception is ignored and the
								// bytes are still written. An earlier file with the same name is
								// overwritten.
								System.IO.File.WriteAllBytes(file, r.Response.FileContent);
							}
							// The viewer opens only when the download succeeded and the file was
							// written above.
							if (r != null && r.WasSuccessful && r.Response != null && r.Response.FileContent != null)
							{
								Device.BeginInvokeOnMainThread(() =>
								{
									// pdf and doc files both open PdfViewerPage with the cached
									// path. Any other extension, such as xls, is decoded as text
									// and passed to WebContentViewerPage, so that path does not
									// read the cached file.
									if (string.Equals(balancelistElem.extension, "pdf", StringComparison.OrdinalIgnoreCase))
									{
										page.Navigation.PushAsync(new PdfViewerPage(_dependencyContainer, file, balancelistElem.title, balancelistElem.extension));
									}
									else if (string.Equals(balancelistElem.extension, "doc", StringComparison.OrdinalIgnoreCase))
									{
										page.Navigation.PushAsync(new PdfViewerPage(_dependencyContainer, file, balancelistElem.title, balancelistElem.extension));
									}
									else
									{
										page.Navigation.PushAsync(new WebContentViewerPage(_dependencyContainer, System.Text.Encoding.Default.GetString(r.Response.FileContent)));
									}
								});
							}
						}
						catch (Exception ex)
						{
							_dependencyContainer.LoggerClass.LogError($"Id: {Id}" + Environment.NewLine + ex.StackTrace);
						}
					});
				}
				catch (Exception ex)
				{
					_dependencyContainer.LoggerClass.LogError($"Id: {Id}" + Environment.NewLine + ex.StackTrace);
				}
			};
			return tapGestureRecognizer;
		}

		/// <summary>
		/// Every character that Path.GetInvalidFileNameChars reports is replaced with '_', so
		/// "a/b.pdf" becomes "a_b.pdf". The result is the full path of that name directly under
		/// FileSystem.CacheDirectory.
		/// </summary>
		private static string GetCacheFilePath(string filename)
		{
			foreach (char c in System.IO.Path.GetInvalidFileNameChars())
				filename = filename.Replace(c, '_');
			// The trailing separator keeps the prefix check below from accepting a sibling
			// directory whose name merely starts with the cache directory's name.
			string baseDir = System.IO.Path.GetFullPath(FileSystem.CacheDirectory)
				.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
				+ System.IO.Path.DirectorySeparatorChar;
			string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, filename));
			// A name that still leaves the base after resolution, such as "..", which resolves to
			// the parent directory, throws instead of returning a path.
			if (!path.StartsWith(baseDir, StringComparison.Ordinal))
				throw new InvalidOperationException("Invalid file name: " + filename);
			return path;
		}
	}
}
