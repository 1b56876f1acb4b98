/*
 * Displays a compiled XAML view whose label shows the text passed to its constructor.
 */
using Melleno.Resx;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumProductChip : ContentView
    {
        public PremiumProductChip(string text)
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the named XAML elements such as
            // LabelText.
            LabelText.Text = text;
        }
    }
}
