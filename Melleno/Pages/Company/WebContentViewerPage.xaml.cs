using Melleno.Logic.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    /// <summary>
    /// Shows a downloaded document that is not a PDF as HTML.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebContentViewerPage : ContentPage
    {
        public WebContentViewerPage(DependencyContainer dependencyContainer, string html)
        {
            InitializeComponent();
            ContentWebView.Source = new HtmlWebViewSource { Html = html };
        }
    }
}
