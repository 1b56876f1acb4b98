// Stands in for Syncfusion.SfGauge.XForms.SfCircularGauge, Scale and its pointers
// (Syncfusion.SfGauge.XForms): a gauge that holds its scales, each scale its range and pointers,
// each pointer the value it points at. Nothing is drawn.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfGauge.XForms
{
    [ContentProperty("Scales")]
    public class SfCircularGauge : View
    {
        public ObservableCollection<Scale> Scales { get; } = new ObservableCollection<Scale>();
    }

    [ContentProperty("Pointers")]
    public class Scale : BindableObject
    {
        public static readonly BindableProperty StartValueProperty = BindableProperty.Create(nameof(StartValue), typeof(double), typeof(Scale), 0.0);
        public static readonly BindableProperty EndValueProperty = BindableProperty.Create(nameof(EndValue), typeof(double), typeof(Scale), 100.0);

        public double StartValue
        {
            get { return (double)GetValue(StartValueProperty); }
            set { SetValue(StartValueProperty, value); }
        }

        public double EndValue
        {
            get { return (double)GetValue(EndValueProperty); }
            set { SetValue(EndValueProperty, value); }
        }

        public ObservableCollection<Pointer> Pointers { get; } = new ObservableCollection<Pointer>();
    }

    public abstract class Pointer : BindableObject
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Pointer), 0.0);

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }

    public class NeedlePointer : Pointer
    {
    }

    public class RangePointer : Pointer
    {
    }
}
