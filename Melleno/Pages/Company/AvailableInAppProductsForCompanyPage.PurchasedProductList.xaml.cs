/*
 * Builds the row layout for the page's in-app product list and reloads that list each time the
 * page appears. OnAppearing takes a one-slot semaphore, runs InitView and then LoadData, and
 * releases the slot afterward, so reloads started by repeated appearances run one after another.
 * LoadData calls DestroyAll, waits half a second, and then assigns a fresh item template to
 * lv_inAppProductsForCompany. Each row shows the bound productname and date in one label, plus a
 * button whose text and color come from ButtonText and ButtonColor, with clicks going to
 * OpenProduct.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Resx;
using Melleno.Managers;
using Melleno.Views;
using Melleno.Models;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {
        #region Fields

        /// <summary>
        /// Starts with one free slot, so the first OnAppearing can take the lock at once.
        /// </summary>
        private SemaphoreSlim ActionButtonSemaphoreSlim = new SemaphoreSlim(1, 1);

        #endregion

        #region Methods

        /// <summary>
        /// Being an async void override, nothing is returned to the caller, so the outer catch is
        /// where a failure from waiting, InitView or LoadData ends up.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                // Waits until a reload that is still running has finished, so InitView and
                // LoadData below run while the count is zero.
                await ActionButtonSemaphoreSlim.WaitAsync();

                try
                {
                    await this.InitView();
                    await this.LoadData();
                }
                finally
                {
                    // Frees the lock also when loading throws.
                    this.ActionButtonSemaphoreSlim.Release();
                }
            }
            catch (Exception ex)
            {
                AppManager.ShowException(ex);
            }

            // Sits after the try/catch, so the base handler runs whether loading succeeded or
            // threw, and only once the reload has finished.
            base.OnAppearing();
        }

        public async Task InitView()
        {
            // Only waits 500 ms; the method has no other effect.
            await Task.Delay(500);

            return;
        }

        public async Task LoadData()
        {
            this.DestroyAll();

            // The template is replaced only after this pause, so one OnAppearing pass spends at
            // least a second in delays when InitView's 500 ms is counted.
            await Task.Delay(500);

            LoadDataTemplate();

            return;
        }

        /// <summary>
        /// Goes straight to LoadData without taking ActionButtonSemaphoreSlim the way OnAppearing
        /// does.
        /// </summary>
        public async Task RefreshData()
        {
            await this.LoadData();

            return;
        }

        public void LoadDataTemplate()
        {
            // The factory runs for each row the list creates, so every row gets its own grid,
            // label and button, while all the buttons share the OpenProduct handler.
            var InAppProductsForCompanyDataTemplate = new DataTemplate(() =>
            {
                var outerLayout = new Grid
                {
                    BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"]
                };

                    outerLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    // The Auto column sizes to the button: WidthRequest 120 plus horizontal
                    // margins 5 and 10 gives 135 units, and the star column takes all the
                    // remaining width for the label.
                    outerLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                    var labelProductDate = new Label
                    {
                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Start,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        MaxLines = 2,
                        Padding = new Thickness(20, 0, 10, 0)
                    };

                    Grid.SetColumn(labelProductDate, 0);

                    var spanProductName = new Span
                    {
                        FontSize = 16
                    };
                    spanProductName.SetBinding(Span.TextProperty, "productname");

                    var spanDate = new Span
                    {
                        FontSize = 13,
                        TextColor = (Color)Application.Current.Resources["GrayColor"]
                    };
                    spanDate.SetBinding(Span.TextProperty, "date");

                    // The four spans render as name, " (", date, ")", so an item with productname
                    // A and date B reads "A (B)", with the parentheses and the date in gray and
                    // the date and closing parenthesis smaller.
                    labelProductDate.FormattedText = new FormattedString
                    {
                        Spans = {
                            spanProductName, 
                            new Span
                            {
                                Text = " (",
                                FontSize = 16,
                                TextColor = (Color)Application.Current.Resources["GrayColor"]
                            }, 
                            spanDate,
                            new Span
                            {
                                Text = ")",
                                FontSize = 13,
                                TextColor = (Color)Application.Current.Resources["GrayColor"],
                            },
                        } };

                    outerLayout.Children.Add(labelProductDate);

                    var buttonRelief = new Button
                    {
                        Style = (Style)Application.Current.Resources["NoramlButtonStyle"],
                        BackgroundColor = Color.Transparent,
                        BorderWidth = 2,
                        FontSize = 15,
                        Padding = new Thickness(10, 10, 10, 10),
                        Margin = new Thickness(5, 5, 10, 5),
                        WidthRequest = 120,
                        FontAttributes = FontAttributes.None
                    };

                    Grid.SetColumn(buttonRelief, 1);

                    buttonRelief.SetBinding(Button.TextProperty, "ButtonText");
                    // ButtonColor feeds both border and text color on a transparent background, so
                    // the button appears as an outline in that one color.
                    buttonRelief.SetBinding(Button.BorderColorProperty, "ButtonColor");
                    buttonRelief.SetBinding(Button.TextColorProperty, "ButtonColor");

                    buttonRelief.Clicked += this.OpenProduct;

                    outerLayout.Children.Add(buttonRelief);

                    return outerLayout;
                });

            lv_inAppProductsForCompany.ItemTemplate = InAppProductsForCompanyDataTemplate;
        }

        #endregion
    }
}
