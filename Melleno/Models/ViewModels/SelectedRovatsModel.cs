using System.ComponentModel;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A report section the user can show or hide; Id is the section's rowid. Its check box binds
    /// Selected both ways.
    /// </summary>
    public class SelectedRovatsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _selected;

        public int Id { get; set; }
        public string Name { get; set; }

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
