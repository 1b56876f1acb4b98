/*
 * Holds one row of the language list. Setting Selected announces Selected and its three derived
 * looks, so a bound row restyles when the selection moves. The derived values are recomputed from
 * Selected on each read.
 */
using System.ComponentModel;
using Melleno.Models.IconFontModels;
using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the language list; ShortId is the ProgramLanguage value. The selected row shows a
    /// check mark, bold text and a highlighted background.
    /// </summary>
    public class LanguageListModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _selected;

        public int ShortId { get; set; }
        public string DisplayName { get; set; }

        public LanguageListModel(int shortId, string name, bool selected)
        {
            ShortId = shortId;
            DisplayName = name;
            // This writes the field directly, so building a row raises no change events.
            _selected = selected;
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplaySelection)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ItemBackgroundColor)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ItemFontAttribute)));
            }
        }

        public string DisplaySelection
        {
            // An unselected row gets an empty string, so no glyph is drawn.
            get { return Selected ? MaterialDesignIcons.CheckCircle : ""; }
        }

        public Color ItemBackgroundColor
        {
            // The highlight colour is read from the application resources on each get.
            get { return Selected ? (Color)Application.Current.Resources["HeaderBackgroundColor"] : Color.Transparent; }
        }

        public FontAttributes ItemFontAttribute
        {
            get { return Selected ? FontAttributes.Bold : FontAttributes.None; }
        }
    }
}
