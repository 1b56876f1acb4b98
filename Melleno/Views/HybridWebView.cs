using Xamarin.Forms;

namespace Melleno.Views
{
    /// <summary>
    /// The web view the iOS branches and the report graphs use. Besides Source it keeps the raw
    /// HTML and its base URL. Link taps come back like on any WebView, through Navigating (the
    /// contact network's jumprd:/jumpds: links).
    /// </summary>
    public class HybridWebView : WebView
    {
        public string Content { get; set; }
        public string BaseUrl { get; set; }
    }
}
