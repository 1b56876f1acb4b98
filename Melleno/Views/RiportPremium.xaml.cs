/*
 * A compiled XAML view keeps the dependency container it is given and, when OpenPremiumPage fires,
 * pushes a premium promotion page built with that same container.
 */
using System;
using Melleno.Logic.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RiportPremium : ContentView
    {
        private DependencyContainer _dependencyContainer;
        public RiportPremium(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            InitializeComponent();
        }
        void OpenPremiumPage(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new Pages.PremiumPromotionPage(_dependencyContainer));
        }
    }
}
