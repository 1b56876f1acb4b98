/*
 * Shows a six-slide tutorial carousel over background images whose grid placement and background
 * follow the display orientation, and on closing swaps itself for the search or login page. The
 * constructor lays out the images once, OnAppearing sets pageLoaded, and from then on display-info
 * changes repeat the layout through the handler that OnParentSet attaches and detaches.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;

        private bool pageLoaded = false;

        public TutorialPage(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            // InitializeComponent creates the named XAML elements, so it must run before
            // InitImageDimensions and the image assignments touch them.
            InitializeComponent();

            InitImageDimensions();
            TopLeftImage.Source = ImageSource.FromResource("Melleno.Images.Tutorial.top_left.png", typeof(App).GetTypeInfo().Assembly);
            BottomRightImage.Source = ImageSource.FromResource("Melleno.Images.Tutorial.bottom_right.png", typeof(App).GetTypeInfo().Assembly);

            // Six slides; the carousel's IndicatorView shows one dot per item. The third argument
            // marks the first, welcome slide. The XAML shows the image (with the close tap) only
            // where IsLastSlide is true, which is the slide whose icon is an image resource: the
            // last one.
            TutorialCarousel.ItemsSource = new List<TutorialViewModel>()
            {
                new TutorialViewModel(AppResources.TutorialSlide1Text, "noimage", true, ""),
                new TutorialViewModel(AppResources.TutorialSlide2Text, "\uF4D2", false, ""),
                new TutorialViewModel(AppResources.TutorialSlide3Text, "\uF2DA", false, ""),
                new TutorialViewModel(AppResources.TutorialSlide4Text, "\uF497", false, ""),
                new TutorialViewModel(AppResources.TutorialSlide5Text, "\uF18F", false, "暴"),
                new TutorialViewModel("", "Melleno.Images.Tutorial.slide6.png", false, ""),
            };
        }

        private void InitImageDimensions()
        {
            // Width below height counts as portrait, e.g. 1080 by 2340; a square display takes the
            // landscape branch.
            if (DeviceDisplay.MainDisplayInfo.Width < DeviceDisplay.MainDisplayInfo.Height)
            {
                // Portrait: the top-left image spans two columns and the bottom-right one starts
                // at column 2 and spans two; landscape gives each one column, with the
                // bottom-right image at column 3.
                Grid.SetColumnSpan(TopLeftImage, 2);
                
                Grid.SetColumn(BottomRightImage, 2);
                Grid.SetColumnSpan(BottomRightImage, 2);

                BgrImage.Source = ImageSource.FromResource("Melleno.Images.Tutorial.app_sliderek_hatter.jpg", typeof(App).GetTypeInfo().Assembly);
            }
            else
            {
                Grid.SetColumnSpan(TopLeftImage, 1);
                
                Grid.SetColumn(BottomRightImage, 3);
                Grid.SetColumnSpan(BottomRightImage, 1);

                BgrImage.Source = ImageSource.FromResource("Melleno.Images.Tutorial.mobilapphatter_reset.jpg", typeof(App).GetTypeInfo().Assembly);
            }
        }

        protected override void OnAppearing()
        {
            if (pageLoaded)
            {
                return;
            }
            // Later appearances return early, so the flag only records that the page has appeared
            // at least once.
            pageLoaded = true;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // Teljes képernyőméret vizsgálata.
            if (Parent == null)
            {
                // The display event is static, so the handler is removed once the page leaves its
                // parent; otherwise the event would keep the page referenced and keep relaying it
                // out.
                DeviceDisplay.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
            }
            else
            {
                DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            }
        }

        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // Nem lefutott az első méretezés, akkor nem kell itt semmit csinálni sem.
            if (!pageLoaded)
            {
                return;
            }

            InitImageDimensions();
        }

        protected override bool OnBackButtonPressed()
        {
            CloseWindow(this, EventArgs.Empty);
            // Returning true suppresses the default back navigation, since CloseWindow does its
            // own; the async call is not awaited, so this returns before the fade finishes.
            return true;
        }

        private async void CloseWindow(object sender, EventArgs e)
        {
            ActivityIndicator.IsVisible = true;
            await TutorialAbsoluteLayout.FadeTo(0, 250);
            if (App.CurrentUser.IsLoggedIn)
            {
                // The next page is inserted beneath this one and then this page is popped, so the
                // tutorial does not stay on the navigation stack.
                Navigation.InsertPageBefore(new MainSearchPage(_dependencyContainer), this);
            }
            else
            {
                Navigation.InsertPageBefore(new LoginPage(_dependencyContainer), this);
            }
            await Navigation.PopAsync();
        }
    }
}
