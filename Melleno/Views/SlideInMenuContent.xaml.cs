/*
 * Slide-in menu whose tap handlers push pages onto the host's navigation stack, then send a
 * "ToggleMenu" message with MainSearchPage.MyMainSearchPage as sender. Every page built here gets
 * the static _dependencyContainer, so it must be set before any handler runs. Entries gated on
 * App.CurrentUser.IsPremium send other users to PremiumPromotionPage instead.
 */
using System.Linq;
using System.Reflection;
using Melleno.Logic.Helpers;
using Melleno.Pages;
using Melleno.Pages.Company;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views {
	[XamlFilePath("Views\\SlideInMenuContent.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SlideInMenuContent : ContentView {
		/// <summary>
		/// Static, so it is shared by every menu instance and passed unchanged into each page
		/// constructor below.
		/// </summary>
		public static DependencyContainer _dependencyContainer;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Image MenuBackgroundImage;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.StackLayout MenuContentLayout;

		public SlideInMenuContent() {
			InitializeComponent();
			// The binding uses the user object held at construction time, so replacing
			// App.CurrentUser later does not update this layout.
			MenuContentLayout.BindingContext = App.CurrentUser;
			MenuBackgroundImage.Source = ImageSource.FromResource("Melleno.Images.menu_bgr_galralor.png", typeof(App).GetTypeInfo().Assembly);
		}

		private async void LanguageSelectionClicked(object sender, System.EventArgs e) {
			await Navigation.PushAsync(new LanguageSelectionPage(_dependencyContainer));
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private void HomePageClicked(object sender, System.EventArgs e) {
			// If MainSearchPage is already on top, only the menu is toggled. If it sits lower in
			// the stack, the first instance is removed and a new one is pushed. If there is none,
			// one is pushed. The push paths send no ToggleMenu message.
			if (Navigation.NavigationStack.Any(p => p is MainSearchPage)) {
				if (Navigation.NavigationStack.Last() is MainSearchPage) {
					MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
					return;
				}
				var page = Navigation.NavigationStack
						.FirstOrDefault(p => p is MainSearchPage);
				Navigation.RemovePage(page);
			}

			Navigation.PushAsync(new MainSearchPage(_dependencyContainer));
		}

		private async void CompanySearchHistoryClicked(object sender, System.EventArgs e) {
			// Non-premium users land on PremiumPromotionPage. Both paths then toggle the menu.
			if (App.CurrentUser.IsPremium) {
				await Navigation.PushAsync(new CompanySearchHistoryPage(_dependencyContainer));
			}
			else {
				await Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
			}
			// Because the push is awaited, the menu toggles only after the new page is on the
			// stack.
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private async void NotificationsClicked(object sender, System.EventArgs e) {
			await Navigation.PushAsync(new NotificationListPage(_dependencyContainer));
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private async void SavedCompaniesClicked(object sender, System.EventArgs e) {
			if (App.CurrentUser.IsPremium) {
				await Navigation.PushAsync(new SavedCompaniesPage(_dependencyContainer));
			}
			else {
				await Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
			}
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private async void PremiumClicked(object sender, System.EventArgs e) {
			await Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private async void InformationClicked(object sender, System.EventArgs e) {
			await Navigation.PushAsync(new InformationPage(_dependencyContainer));
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private async void TESTClicked(object sender, System.EventArgs e) {
			await Navigation.PushAsync(new TestPage(_dependencyContainer));
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}

		private async void InAppPurchasesClicked(object sender, System.EventArgs e) {
			// LoginHelper receives the target page and decides how to navigate. The menu is
			// toggled after that call completes.
			await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, new AvailableInAppProductsForUserPage(_dependencyContainer), false, null);
			MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
		}
	}
}
