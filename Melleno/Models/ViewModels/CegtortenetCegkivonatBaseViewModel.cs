using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melleno.Models.ApiModels;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// Display settings of the company extract and the company history: which sections are shown
    /// and whether owner shares and publication dates stay in the text. The settings pages bind
    /// the two flags both ways.
    /// </summary>
    public class CegtortenetCegkivonatBaseViewModel : INotifyPropertyChanged, ICloneable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _collectedOwnerInformation = true;
        private bool _dateOfPublicationBulletin = true;

        public List<SelectedRovatsModel> Rovats { get; set; } = new List<SelectedRovatsModel>();

        public bool CollectedOwnerInformation
        {
            get { return _collectedOwnerInformation; }
            set
            {
                _collectedOwnerInformation = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CollectedOwnerInformation)));
            }
        }

        public bool DateOfPublicationBulletin
        {
            get { return _dateOfPublicationBulletin; }
            set
            {
                _dateOfPublicationBulletin = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DateOfPublicationBulletin)));
            }
        }

        /// <summary>
        /// Adds the sections not listed yet, selected; the choice made for a listed section is
        /// kept.
        /// </summary>
        public void AddRovats(List<Rovat> rovats)
        {
            foreach (var rovat in rovats)
            {
                if (!Rovats.Any(r => r.Id == rovat.rowid))
                {
                    Rovats.Add(new SelectedRovatsModel { Id = rovat.rowid, Name = rovat.title, Selected = true });
                }
            }
        }

        /// <summary>
        /// A shallow copy: the copy shares the Rovats list and its items.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
