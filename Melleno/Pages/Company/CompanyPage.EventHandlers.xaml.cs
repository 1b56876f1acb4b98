/*
 * Handles the company page's interactions. A function menu swaps the content area between company
 * views. Drawer actions save, share, map, call or email the company, and the search header and
 * expand-all control are toggled here. Two sections are loaded into web views in the background,
 * and their settings models are kept in the page so they can be reloaded later. State shared
 * across handlers includes contactFormResponse, the two *SettingsViewModelTemp fields,
 * KapcsHaloHistoryViewModel.List and SubmenuSettings.StyleId, which ties the chosen section to the
 * page that Settings opens. Network work runs via Task.Factory.StartNew, and UI changes from those
 * tasks are marshalled back through Device.BeginInvokeOnMainThread.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Person;
using Melleno.Resx;
using Melleno.Views.Company;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
	public partial class CompanyPage : ContentPage
	{
		/// <summary>
		/// Tapping the already active button does nothing, and a disabled button shows the in-app
		/// products instead. Otherwise every other active button is reset to normal, so exactly one
		/// button ends up active, and the shared layout is reset before the new section is built.
		/// </summary>
		private void MenuButtonClicked(object s)
		{
			var menuButton = (s as FunctionMenuButton).BindingContext as FunctionMenuButtonViewModel;

			if (menuButton.Status == FunctionMenuButtonStatusEnum.active) { return; }
			if (menuButton.Status == FunctionMenuButtonStatusEnum.disabled)
			{
				ShowAvailableInAppProducts(this, EventArgs.Empty);
				return;
			}

			foreach (var view in FunctionMenuButtonsLayout.Children)
			{
				var viewModel = (view as FunctionMenuButton).BindingContext as FunctionMenuButtonViewModel;
				if (viewModel.Status == FunctionMenuButtonStatusEnum.active)
				{
					viewModel.Status = FunctionMenuButtonStatusEnum.normal;
				}
			}

			menuButton.Status = FunctionMenuButtonStatusEnum.active;

			// Hides the previous section's web view grid, spinner and history bar and empties
			// ContentLayout, so nothing from the old section remains next to the new one.
			ExpandAllLayout.IsVisible = false;
			LayoutGridForWebView.IsVisible = false;
			ActivityIndicator.IsVisible = false;
			KapcsHaloHistoryLayout.IsVisible = false;
			ContentLayout.Children.Clear();
			MainScrollView.VerticalOptions = LayoutOptions.FillAndExpand;

			// Each case decides whether the settings row is shown. Sections that show it also set
			// StyleId, which Settings later switches on, and grow the drawer by 50 so the extra
			// row fits. The default label falls into Report, so an unrecognised Id shows the
			// report view.
			switch (menuButton.Id)
			{
				default:
				case FunctionButtonIdEnum.Report:
					ContentLayout.Children.Add(new Views.Company.Riport(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
				case FunctionButtonIdEnum.Melleno_light:
					ContentLayout.Children.Add(new Views.Company.Riport_light(_dependencyContainer, this, Id, Company));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
				case FunctionButtonIdEnum.Kapcsolati_halo:
					// These two sections add no child to ContentLayout; their helpers fetch
					// content into web views and set up the submenu themselves.
					LoadKapcsHalo();
					break;
				case FunctionButtonIdEnum.Cegelemzes:
					ContentLayout.Children.Add(new Views.Company.Cegelemzes(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
				case FunctionButtonIdEnum.Cegkivonat:
					ContentLayout.Children.Add(new Cegkivonat(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = true;
					SubmenuSettingsDivider.IsVisible = true;
					SubmenuSettings.StyleId = "Cegkivonat";
					SubmenuSettingsLabel.Text = AppResources.CegkivonatSettings;
					Submenu.DrawerHeight = _drawerHeight + 50;
					break;
				case FunctionButtonIdEnum.Cegtortenet:
					ContentLayout.Children.Add(new Cegtortenet(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = true;
					SubmenuSettingsDivider.IsVisible = true;
					SubmenuSettings.StyleId = "Cegtortenet";
					SubmenuSettingsLabel.Text = AppResources.CegtortenetSettings;
					Submenu.DrawerHeight = _drawerHeight + 50;
					break;
				case FunctionButtonIdEnum.Merlegtar:
					ContentLayout.Children.Add(new Merlegtar(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
				case FunctionButtonIdEnum.Cegellenorzo:
					ContentLayout.Children.Add(new Cegellenorzo(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
				case FunctionButtonIdEnum.Iratjegyzek:
					ContentLayout.Children.Add(new Views.Company.Iratjegyzek(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
				case FunctionButtonIdEnum.Idovonal:
					LoadIdovonal();
					break;
				case FunctionButtonIdEnum.Kapcsolattartasi_adatlap:
					ContentLayout.Children.Add(new Views.Company.Kapcsolattartasi_adatlap(_dependencyContainer, this, Id));
					SubmenuSettings.IsVisible = false;
					SubmenuSettingsDivider.IsVisible = false;
					Submenu.DrawerHeight = _drawerHeight;
					break;
			}
		}

		/// <summary>
		/// Passes -1, -1 and an empty file name, which GetKapcsHalo turns into its defaults, and
		/// reuses the last stored settings model. The current company is appended to the history
		/// only when the list is empty or its last entry has a different Id. For example, history
		/// [A, B] stays unchanged when reopening B, and becomes [A, B, C] when opening C.
		/// </summary>
		private void LoadKapcsHalo(bool reload = false)
		{
			MainScrollView.VerticalOptions = LayoutOptions.Start;
			GetKapcsHalo(KapcsHaloSettingsViewModelTemp, reload, -1, -1, "");
			SubmenuSettings.IsVisible = true;
			SubmenuSettingsDivider.IsVisible = true;
			SubmenuSettings.StyleId = "Kapcsolati_halo";
			SubmenuSettingsLabel.Text = AppResources.KapcsHaloSettings;
			Submenu.DrawerHeight = _drawerHeight + 50;
			KapcsHaloHistoryLayout.IsVisible = true;
			if (KapcsHaloHistoryViewModel.List.Count <= 0 || KapcsHaloHistoryViewModel.List.Last().Id != Company.CompanyObject.CID)
			{
				KapcsHaloHistoryViewModel.List.Add(new KapcsHaloHistoryViewModel(Company.CompanyObject.HosszuNev,
						Company.CompanyObject.Szekhely, Company.CompanyObject.AllapotKod, Company.CompanyObject.CID));
			}
		}

		/// <summary>
		/// Follows the same pattern as LoadKapcsHalo but keeps no history. The submenu is
		/// configured before the fetch starts, and the fetch uses the stored settings model.
		/// </summary>
		private void LoadIdovonal(bool reload = false)
		{
			MainScrollView.VerticalOptions = LayoutOptions.Start;
			SubmenuSettings.IsVisible = true;
			SubmenuSettingsDivider.IsVisible = true;
			SubmenuSettings.StyleId = "Idovonal";
			SubmenuSettingsLabel.Text = AppResources.IdovonalSettings;
			Submenu.DrawerHeight = _drawerHeight + 50;
			GetIdovonal(IdovonalSettingsViewModelTemp, reload);
		}

		/// <summary>
		/// Swaps the normal header for the search bar and focuses the entry so the keyboard opens;
		/// Cancel below restores the header.
		/// </summary>
		private void SearchButtonClicked(object sender, EventArgs e)
		{
			DefaultHeaderLayout.IsVisible = false;
			SearchLayout.IsVisible = true;
			SearchEntry.Focus();
		}

		private void Cancel(object sender, EventArgs e)
		{
			SearchLayout.IsVisible = false;
			DefaultHeaderLayout.IsVisible = true;
		}

		/// <summary>
		/// Hands the entered text, this page and its Navigation to SearchCompany.QuickSearch when
		/// the user confirms the entry.
		/// </summary>
		private async void SearchEntry_OnCompleted(object sender, EventArgs e)
		{
			await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
		}

		/// <summary>
		/// Resets the submenu scroll to its top without animation, so the drawer always opens at
		/// the first item.
		/// </summary>
		private void SubMenuButtonClicked(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();
			SubMenuScrollView.ScrollToAsync(SubMenuStackLayout, ScrollToPosition.Start, false);
		}
		
		/// <summary>
		/// Returns silently for non-premium users after closing the drawer. The rest runs on a
		/// background task: it fetches the favourites, stops with an alert if this company is
		/// already saved or the limit is reached, and otherwise adds it. If the favourites call
		/// fails or returns no list, both checks are skipped and the add is still attempted.
		/// </summary>
		private async void SaveCompany(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();

			if (App.CurrentUser.IsNotPremium) { return; }

			await Task.Factory.StartNew(async () =>
			{
				try
				{
					var getFavouritesResult = await _dependencyContainer.Client.GetFavorites();
					if (getFavouritesResult.WasSuccessful && getFavouritesResult.Response != null && getFavouritesResult.Response.list != null)
					{
						// A response that ValidResponseChecker rejects ends the save here, before
						// any alert is shown.
						if(!ValidResponseChecker.Check(getFavouritesResult.Response.valid, getFavouritesResult.Response.text, ActivityIndicator)) return;

						foreach (var listItem in getFavouritesResult.Response.list)
						{
							if (listItem.CID == Id)
							{
								// Alerts are posted to the main thread because this code runs on a
								// thread-pool task.
								Device.BeginInvokeOnMainThread(() =>
								{
									ShowAlert.DisplayAlert(AppResources.SaveCompany, AppResources.CompanyAlreadySaved, "OK", false);
								});
								return;
							}
						}
						
						// The comparison is >=, so a list already holding exactly the maximum
						// blocks a further save.
						if (getFavouritesResult.Response.list.Count >= Constants.MaxSavedCompanies)
						{
							Device.BeginInvokeOnMainThread(() =>
							{
								ShowAlert.DisplayAlert(AppResources.SaveCompany, AppResources.MaxSavedCompaniesAlert, "OK", false);
							});
							return;
						}
					}

					var addToFavouriteResult = await _dependencyContainer.Client.AddToFavorites(Id);
					if(!ValidResponseChecker.Check(addToFavouriteResult.Response.valid, addToFavouriteResult.Response.text, ActivityIndicator)) return;

					// Success is judged by an HTTP 200 status after the validity check; any other
					// status shows the failure alert.
					if (addToFavouriteResult.HttpStatusCode == HttpStatusCode.OK)
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							ShowAlert.DisplayAlert(AppResources.SaveCompany, AppResources.CompanySaveSuccessful, "OK", false);
						});
					}
					else
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							ShowAlert.DisplayAlert(AppResources.SaveCompany, AppResources.CompanySaveFailed, "OK", false);
						});
					}
				}
				catch (Exception ex)
				{
					// Any exception in the save sequence is logged with the company Id and stack
					// trace, and no alert is shown.
					_dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
				}
			});
		}

		private async void ShareCompany(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();
			try
			{
				if (contactFormResponse.Response.optenlink.StartsWith("http"))
					Browser.OpenAsync(new Uri(contactFormResponse.Response.optenlink), BrowserLaunchMode.External);
				else
					Browser.OpenAsync(new Uri("https://" + contactFormResponse.Response.optenlink), BrowserLaunchMode.External);
			}
			catch (Exception ex)
			{
			}
		}

		private void OpenWebpage(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();

			if (App.CurrentUser.IsNotPremium) { return; }

			try
			{
				if (contactFormResponse.Response.Webs.StartsWith("http"))
				{
					Browser.OpenAsync(new Uri(contactFormResponse.Response.Webs), BrowserLaunchMode.External);
				}
				else
				{
					Browser.OpenAsync(new Uri("http://" + contactFormResponse.Response.Webs), BrowserLaunchMode.External);
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Builds a platform-specific maps URL from the headquarters text. Platforms other than iOS
		/// and Android do nothing, and an exception shows the CannotOpenHeadquarter alert.
		/// </summary>
		private void ShowOnMap(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();
			try
			{
				if (Device.RuntimePlatform == Device.iOS)
				{
					Launcher.OpenAsync("http://maps.apple.com/?q=" + contactFormResponse.Response.Headquaters);
				}
				else if (Device.RuntimePlatform == Device.Android)
				{
					Launcher.OpenAsync("geo:0,0?q=" + contactFormResponse.Response.Headquaters);
				}
			}
			catch (Exception ex)
			{
				ShowAlert.DisplayAlert("", AppResources.CannotOpenHeadquarter, "OK", false);
			}
		}

		/// <summary>
		/// Premium-only. Builds a tel: Uri from the phone field, and any exception is swallowed
		/// without feedback.
		/// </summary>
		private void Phone(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();

			if (App.CurrentUser.IsNotPremium) { return; }

			try
			{
				Launcher.OpenAsync(new Uri(string.Format("tel:{0}", contactFormResponse.Response.Phones)));
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Premium-only. Builds a mailto: Uri from the email field, and exceptions are swallowed
		/// just as in Phone.
		/// </summary>
		private void Email(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();

			if (App.CurrentUser.IsNotPremium) { return; }

			try
			{
				Launcher.OpenAsync(new Uri(string.Format("mailto:{0}", contactFormResponse.Response.Emails)));
			}
			catch (Exception ex)
			{
			}
		}

		private void MenuBackClicked(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();
		}

		/// <summary>
		/// Flips Expanded and applies it to each child of SubpageAccordion that is one of the two
		/// expander types; other children are left alone. The label then names the next action, so
		/// it reads CollapseAll while everything is expanded.
		/// </summary>
		private void ExpandAllClicked(object sender, EventArgs e)
		{
			Expanded = !Expanded;

			foreach (var view in SubpageAccordion.Children)
			{
				if (view is Xamarin.CommunityToolkit.UI.Views.Expander)
					(view as Xamarin.CommunityToolkit.UI.Views.Expander).IsExpanded = Expanded;
				else if (view is Syncfusion.XForms.Expander.SfExpander)
					(view as Syncfusion.XForms.Expander.SfExpander).IsExpanded = Expanded;
			}

			if (Expanded)
			{
				ExpandAllLabel.Text = AppResources.CollapseAll;
			}
			else
			{
				ExpandAllLabel.Text = AppResources.ExpandAll;
			}
		}

		/// <summary>
		/// Chooses the settings page from the StyleId last set by MenuButtonClicked, LoadKapcsHalo
		/// or LoadIdovonal. Any other value pushes nothing.
		/// </summary>
		private void Settings(object sender, EventArgs e)
		{
			navigationDrawer.ToggleDrawer();
			switch(SubmenuSettings.StyleId)
			{
				case "Kapcsolati_halo":
					Navigation.PushAsync(new Kapcsolati_halo_settings(_dependencyContainer, "company"));
					break;
				case "Cegtortenet":
					Navigation.PushAsync(new Cegtortenet_settings(_dependencyContainer));
					break;
				case "Cegkivonat":
					Navigation.PushAsync(new Cegkivonat_settings(_dependencyContainer));
					break;
				case "Idovonal":
					Navigation.PushAsync(new Idovonal_settings(_dependencyContainer));
					break;
			}
		}

		private void LoginClicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new LoginPage(_dependencyContainer, false, false, null, false));
		}

		private void PremiumClicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
		}

		/// <summary>
		/// The -1 sentinels fall back to the Constants defaults. On a reload the progress is reset
		/// to 0 and "0%" while the web view stays visible; on a first load the web view is hidden
		/// until new content arrives. The fetch runs on a background task, and exceptions are
		/// logged with the company Id.
		/// </summary>
		private async void GetKapcsHalo(Kapcsolati_halo_SettingsViewModel model, bool reload = false, int dismissoverParam = -1, int omitaddressconnectionsoverParam = -1, string fileNameParam = "")
		{
			if (dismissoverParam == -1) dismissoverParam = Constants.Dismissover;
			if (omitaddressconnectionsoverParam == -1) omitaddressconnectionsoverParam = Constants.Omitaddressconnectionsover;
			Device.BeginInvokeOnMainThread(() =>
			{
				ProgressBar.IsVisible = true;
				if (reload) { ProgressBar.Progress = 0; ProgressLabel.Text = "0%"; }
				else KapcsHaloWebview.IsVisible = false;
				ExpandAllLayout.IsVisible = false;
				ActivityIndicator.IsVisible = true;
			});
			// The settings are stored so reloads use the same model as this request.
			KapcsHaloSettingsViewModelTemp = model;
			await Task.Factory.StartNew(async () =>
			{
				try
				{
					await GetKapcsHaloFromUrl(KapcsHaloSettingsViewModelTemp, reload, dismissoverParam, omitaddressconnectionsoverParam, fileNameParam);
				}
				catch (Exception ex)
				{
					_dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
				}
			});
		}

		/// <summary>
		/// Every URL is logged. URLs containing "jumprd" or "jumpds" hide the web view and use
		/// everything after the first seven characters as an id. "jumprd" goes through
		/// LoadKapcsHalo(string). "jumpds" runs a one-result quick search that includes ceased
		/// companies and replaces this page with a CompanyPage for the first exact hit.
		/// </summary>
		private void KapcsHaloWebView_Navigating(object sender, WebNavigatingEventArgs e)
		{
			_dependencyContainer.LoggerClass.LogInfo(e.Url);
			var webView = sender as WebView;
			if (e.Url.Contains("jumprd"))
			{
				webView.IsVisible = false;
				var nodeId = e.Url.Substring(7);
				LoadKapcsHalo(nodeId);
			}
			else if (e.Url.Contains("jumpds"))
			{
				webView.IsVisible = false;
				var companyId = e.Url.Substring(7);
				Task.Factory.StartNew(async () =>
				{
					var result = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest { cegnev = companyId, maxcount = 1, megszuntcegekis = true });
					var resultList = result.Response.exact;
					if (result.WasSuccessful && resultList != null && resultList.list != null && resultList.list.Count > 0)
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							Navigation.PopAsync();
							// The title is RovidNev unless it is null or empty, in which case
							// HosszuNev is used; popping before pushing replaces the current page
							// instead of stacking another.
							Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev,
							resultList.list[0].Szekhely, resultList.list[0].AllapotKod, companyId, false));
						});
					}
				});
			}
		}

		/// <summary>
		/// A non-numeric id does nothing. Ids above 80000000 are looked up as companies via quick
		/// search, and all others are looked up as persons via PersonList, with the id passed as
		/// the name. For example, "80000001" takes the company branch and "12345" the person
		/// branch. Both branches replace the current page on the main thread.
		/// </summary>
		public void LoadKapcsHalo(string companyId)
		{
			long CID;
			if (Int64.TryParse(companyId, out CID))
			{
				if (CID > 80000000)
				{
					Task.Factory.StartNew(async () =>
					{
						var result = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest { cegnev = companyId, maxcount = 1, megszuntcegekis = true });
						var resultList = result.Response.exact;
						if (result.WasSuccessful && resultList != null && resultList.list != null && resultList.list.Count > 0)
						{
							Device.BeginInvokeOnMainThread(() =>
							{
								Navigation.PopAsync();
								Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev,
									resultList.list[0].Szekhely, resultList.list[0].AllapotKod, companyId, true));
							});
						}
					});
				}
				else
				{
					Task.Factory.StartNew(async () =>
					{
						var response = await _dependencyContainer.Client.PersonList(new PersonListRequest { startindex = 0, maxcount = 1, name = companyId });
						if (response.WasSuccessful && response.Response != null && response.Response.list != null)
						{
							// A rejected response stops here, so no PersonPage is opened even when
							// the list has items.
							if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator)) return;

							if (response.Response.list.Count > 0)
							{
								Device.BeginInvokeOnMainThread(() =>
								{
									Navigation.PopAsync();
									// The PersonPage model is built from the first result together
									// with the response's turnover_year.
									Navigation.PushAsync(new PersonPage(_dependencyContainer, new PersonListModel(response.Response.list[0], response.Response.turnover_year)));
								});
							}
						}
					});
				}
			}
		}

		/// <summary>
		/// Toggles the history list and swaps its label and icon glyph. On opening, the template
		/// and source are set again, so entries added since the last opening appear.
		/// </summary>
		private void KapcsHaloHistoryClicked(object sender, EventArgs e)
		{
			if (KapcsHaloHistoryListLayout.IsVisible == true)
			{
				KapcsHaloHistoryListLayout.IsVisible = false;
				KapcsHaloMenuText.Text = AppResources.ShowPath;
				KapcsHaloMenuButton.Text = "\uF140";
			}
			else
			{
				KapcsHaloHistoryListLayout.IsVisible = true;
				KapcsHaloMenuText.Text = AppResources.CancelSmall;
				KapcsHaloMenuButton.Text = "\uF143";
				BindableLayout.SetItemTemplate(KapcsHaloHistoryList, new DataTemplate(() => new pl { root = this }.LoadDataTemplate()));
				// Shows at most the last 8 entries: a count of 11 skips 3 and shows entries 4 to
				// 11, while a count of 5 skips Math.Max(0, -3) = 0 and shows all of them.
				BindableLayout.SetItemsSource(KapcsHaloHistoryList, KapcsHaloHistoryViewModel.List.Skip(Math.Max(0, KapcsHaloHistoryViewModel.List.Count() - 8)));
			}
		}

		private void KapcsHaloItemClicked(object sender, EventArgs e)
		{
			// The history model is read from the CommandParameter of the tapped Grid's first
			// gesture recognizer, so the item template must place a TapGestureRecognizer first.
			var model = ((sender as Grid).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as KapcsHaloHistoryViewModel;
			LoadKapcsHalo(model.Id);
		}

		/// <summary>
		/// Mirrors GetKapcsHalo without the percentage label or the ExpandAllLayout change. The
		/// model is stored before the background fetch, so the GetIdovonal(reload) overload reads
		/// the current settings.
		/// </summary>
		private async void GetIdovonal(Idovonal_SettingsViewModel model, bool reload = false)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				ProgressBar.IsVisible = true;
				if (reload) ProgressBar.Progress = 0;
				else IdovonalWebview.IsVisible = false;
				ActivityIndicator.IsVisible = true;
			});
			IdovonalSettingsViewModelTemp = model;
			await Task.Factory.StartNew(async () =>
			{
				try
				{
					await GetIdovonal(reload);
				}
				catch (Exception ex)
				{
					_dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
				}
			});
		}

		/// <summary>
		/// Setting IsVisible after the 250 ms fade removes the footer from the layout, which
		/// opacity 0 alone would not do.
		/// </summary>
		private async void ClostLightFooterLayout(object sender, EventArgs e)
		{
			await LightFooterLayout.FadeTo(0, 250);
			LightFooterLayout.IsVisible = false;
		}

		private void KapcsHaloFullscreen_Clicked(object sender, EventArgs e)
		{
			// Hands the currently loaded content and its base URL to the full-screen page, so no
			// new fetch is needed.
			Navigation.PushAsync(new KapcsHaloFullScreen(_dependencyContainer, KapcsHaloContent, KapcsHaloBaseUrl));
		}

		/// <summary>
		/// Performs the same reset as a menu switch but keeps the active button, then loads with
		/// reload set to true.
		/// </summary>
		private void ReloadKapcsHaloMenu()
		{
			ExpandAllLayout.IsVisible = false;
			LayoutGridForWebView.IsVisible = false;
			ActivityIndicator.IsVisible = false;
			KapcsHaloHistoryLayout.IsVisible = false;
			ContentLayout.Children.Clear();
			MainScrollView.VerticalOptions = LayoutOptions.FillAndExpand;
			LoadKapcsHalo(true);
		}

		/// <summary>
		/// Performs the same reset as ReloadKapcsHaloMenu, including hiding the history bar, before
		/// reloading the timeline section.
		/// </summary>
		private void ReloadIdovonalMenu()
		{
			ExpandAllLayout.IsVisible = false;
			LayoutGridForWebView.IsVisible = false;
			ActivityIndicator.IsVisible = false;
			KapcsHaloHistoryLayout.IsVisible = false;
			ContentLayout.Children.Clear();
			MainScrollView.VerticalOptions = LayoutOptions.FillAndExpand;
			LoadIdovonal(true);
		}
	}
}
