using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Melleno.Views.Popups
{
    /// <summary>
    /// Shows the help text of an indicator (Cegelemzes.Valtozo_Tapped); a tap on it closes it.
    /// </summary>
    public class MutatoInfoPopup : Popup
    {
        public MutatoInfoPopup(string text)
        {
            var label = new Label
            {
                Text = text,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                Margin = new Thickness(20)
            };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => Dismiss(null);
            label.GestureRecognizers.Add(tap);
            Content = label;
        }
    }
}
