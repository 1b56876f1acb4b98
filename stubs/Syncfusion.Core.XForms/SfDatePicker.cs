// Stands in for Syncfusion.XForms.Pickers.SfDatePicker, DateChangedEventArgs, PickerMode and
// DateFormat (Syncfusion.Core.XForms): a dialog date picker that shows nothing inline; a date
// picked (Date set) raises DateSelected.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Pickers
{
    public enum PickerMode
    {
        Dialog
    }

    public enum DateFormat
    {
        MM_dd_yyyy
    }

    public class SfDatePicker : View
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(SfDatePicker), default(DateTime), BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfDatePicker)bindable).DateSelected?.Invoke(bindable, new DateChangedEventArgs { NewValue = (DateTime)newValue }),
            defaultValueCreator: bindable => DateTime.Today);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfDatePicker), false);

        public event EventHandler<DateChangedEventArgs> DateSelected;

        public DateTime Date
        {
            get { return (DateTime)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        /// <summary>
        /// Setting IsOpen opens no dialog in this stub, and nothing is shown inline either, so a
        /// date arrives only by setting Date; Syncfusion's picker in Dialog mode shows its date
        /// dialog when opened.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public PickerMode PickerMode { get; set; }

        public double PickerHeight { get; set; }

        public double PickerWidth { get; set; }

        public bool ShowFooter { get; set; }

        public DateFormat Format { get; set; }

        public DateTime MinimumDate { get; set; }

        public string HeaderText { get; set; }

        public Color HeaderBackgroundColor { get; set; }

        public Color HeaderTextColor { get; set; }

        public FontAttributes HeaderFontAttribute { get; set; }

        public string DayHeaderText { get; set; }

        public string MonthHeaderText { get; set; }

        public string YearHeaderText { get; set; }

        public Color ColumnHeaderTextColor { get; set; }

        public Color OKButtonTextColor { get; set; }

        public Color CancelButtonTextColor { get; set; }

        public Color UnselectedItemTextColor { get; set; }

        public Color SelectedItemTextColor { get; set; }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateTime? NewValue { get; internal set; }
    }
}
