// Stands in for Syncfusion.XForms.Buttons.SfCheckBox and StateChangedEventArgs
// (Syncfusion.Buttons.XForms): a button whose click toggles the bindable IsChecked; every change of
// IsChecked raises StateChanged.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfCheckBox : SfButton
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(SfCheckBox), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfCheckBox)bindable).StateChanged?.Invoke(bindable, new StateChangedEventArgs { IsChecked = (bool?)newValue }));
        /// <summary>
        /// No box or check mark is drawn, so CheckedColor and UncheckedColor are only stored, while
        /// Syncfusion's SfCheckBox draws its box in these colors.
        /// </summary>
        public static readonly BindableProperty CheckedColorProperty = BindableProperty.Create(nameof(CheckedColor), typeof(Color), typeof(SfCheckBox), Color.Default);
        public static readonly BindableProperty UncheckedColorProperty = BindableProperty.Create(nameof(UncheckedColor), typeof(Color), typeof(SfCheckBox), Color.Default);

        public SfCheckBox()
        {
            Clicked += (sender, e) => IsChecked = IsChecked != true;
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public Color CheckedColor
        {
            get { return (Color)GetValue(CheckedColorProperty); }
            set { SetValue(CheckedColorProperty, value); }
        }

        public Color UncheckedColor
        {
            get { return (Color)GetValue(UncheckedColorProperty); }
            set { SetValue(UncheckedColorProperty, value); }
        }
    }

    public class StateChangedEventArgs : EventArgs
    {
        public bool? IsChecked { get; internal set; }
    }
}
