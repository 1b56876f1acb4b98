using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Resx
{
    /// <summary>
    /// Looks up an AppResources string by its key in the current AppResources.Culture,
    /// used in XAML as {resources:Translate Key}.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return AppResources.ResourceManager.GetString(Text, AppResources.Culture);
        }
    }
}
