/*
 * Holds the state of one function menu button for binding. Setting Status records the button in
 * the shared static CurrentActiveButton when it becomes active, then announces Status and the
 * three values derived from it. Those derived values are computed again on each read, from Status
 * and the application's resource dictionary.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A function menu button of the company page. Its colours and font weight follow Status; the
    /// button last made active is kept in CurrentActiveButton.
    /// </summary>
    public class FunctionMenuButtonViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// There is one static slot for all instances. Making a different button active replaces
        /// it, but setting this button back to another status leaves it pointing here.
        /// </summary>
        public static FunctionMenuButtonViewModel CurrentActiveButton { get; private set; }

        private FunctionMenuButtonStatusEnum _status;

        public string Name { get; set; }
        public string Icon { get; set; }
        public FunctionButtonIdEnum Id { get; set; }

        public FunctionMenuButtonViewModel(string name, string icon, FunctionMenuButtonStatusEnum status, FunctionButtonIdEnum id)
        {
            Name = name;
            Icon = icon;
            Id = id;
            // Status is set last and through its setter, so a button built as active becomes
            // CurrentActiveButton while it is being constructed.
            Status = status;
        }

        public FunctionMenuButtonStatusEnum Status
        {
            get { return _status; }
            set
            {
                _status = value;
                // Only the active status touches the shared slot. Disabled and other statuses
                // change only this button's look.
                if (value == FunctionMenuButtonStatusEnum.active)
                {
                    CurrentActiveButton = this;
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LayoutBackgroundColor)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text_Color)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Font_Attribute)));
            }
        }

        public Color LayoutBackgroundColor
        {
            get
            {
                if (Status == FunctionMenuButtonStatusEnum.active)
                {
                    // The active button's background uses HeadingTextColor, the colour that
                    // inactive buttons use for their text, which gives an inverted look. Both keys
                    // must exist in the resources and hold a Color, or this read fails.
                    return (Color)Application.Current.Resources["HeadingTextColor"];
                }
                return (Color)Application.Current.Resources["HeaderBackgroundColor"];
            }
        }

        public Color Text_Color
        {
            get
            {
                // With status active, the text is white on the HeadingTextColor background. With
                // status disabled, it is LightGrayColor. Any other status falls to the default,
                // HeadingTextColor.
                switch (Status)
                {
                    case FunctionMenuButtonStatusEnum.active:
                        return Color.White;
                    case FunctionMenuButtonStatusEnum.disabled:
                        return (Color)Application.Current.Resources["LightGrayColor"];
                    default:
                        return (Color)Application.Current.Resources["HeadingTextColor"];
                }
            }
        }

        public FontAttributes Font_Attribute
        {
            get { return Status == FunctionMenuButtonStatusEnum.active ? FontAttributes.Bold : FontAttributes.None; }
        }
    }
}
