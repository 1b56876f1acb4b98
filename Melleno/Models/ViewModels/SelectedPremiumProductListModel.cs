using System.ComponentModel;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A product of the premium offer request; Id is the name sent to the server. Its check box
    /// binds Selected both ways.
    /// </summary>
    public class SelectedPremiumProductListModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _selected;

        public string Name { get; set; }
        public string Id { get; set; }

        public SelectedPremiumProductListModel(string name, bool selected, string id)
        {
            Name = name;
            _selected = selected;
            Id = id;
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected)));
            }
        }
    }
}
