/*
 * Xamarin.Forms page that loads its compiled XAML and keeps one static view model shared by every
 * instance of the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Models;
using Syncfusion.XForms.Buttons;
using Melleno.Models.ViewModels;
using Syncfusion.XForms.Pickers;
using Syncfusion.XForms.TextInputLayout;
using Newtonsoft.Json;
using System.Net.Http;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Idovonal_settings : ContentPage
    {
        /// <summary>
        /// Static, so its state outlives each page and every later instance sees it.
        /// </summary>
        public static Idovonal_SettingsViewModel viewModel = new Idovonal_SettingsViewModel();
        public Idovonal_settings()
        {
            InitializeComponent();
        }
    }
}
