using System;
using System.ComponentModel;
using Melleno.Models.ApiModels;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// Timeline settings. They are the timeline request's own fields under the names the settings
    /// page uses; the page shows both dates, so their changes are announced.
    /// </summary>
    public class Idovonal_SettingsViewModel : TimelineRequest, INotifyPropertyChanged, ICloneable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// By default the period ends today and every kind of event is asked for.
        /// </summary>
        public Idovonal_SettingsViewModel()
        {
            enddate = DateTime.Now.ToString("yyyy-MM-dd");
            positive = true;
            negative = true;
            ownership = true;
            finance = true;
        }

        /// <summary>
        /// Dates as "yyyy-MM-dd".
        /// </summary>
        public string StartDate
        {
            get { return startdate; }
            set
            {
                startdate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StartDate)));
            }
        }

        public string EndDate
        {
            get { return enddate; }
            set
            {
                enddate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EndDate)));
            }
        }

        public bool PositiveInformation
        {
            get { return positive; }
            set { positive = value; }
        }

        public bool NegativeInformation
        {
            get { return negative; }
            set { negative = value; }
        }

        public bool OwnerConnections
        {
            get { return ownership; }
            set { ownership = value; }
        }

        public bool FinancialData
        {
            get { return finance; }
            set { finance = value; }
        }

        /// <summary>
        /// A copy holding the same values, kept to undo the settings page's changes.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
