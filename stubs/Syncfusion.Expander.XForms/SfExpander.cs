// Stands in for Syncfusion.XForms.Expander.SfExpander and DynamicSizeMode
// (Syncfusion.Expander.XForms): the header, and under it the content while expanded; a tap on the
// header expands or collapses it.
using Xamarin.Forms;

namespace Syncfusion.XForms.Expander
{
    public enum DynamicSizeMode
    {
        Content,
        WholeRow
    }

    [ContentProperty("Content")]
    public class SfExpander : StackLayout
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(SfExpander), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfExpander)bindable).header.Content = (View)newValue);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfExpander), null, propertyChanged: OnExpandedChanged);
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SfExpander), false, BindingMode.TwoWay, propertyChanged: OnExpandedChanged);
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(SfExpander), Color.Default);
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(SfExpander), Color.Default);
        public static readonly BindableProperty DynamicSizeModeProperty = BindableProperty.Create(nameof(DynamicSizeMode), typeof(DynamicSizeMode), typeof(SfExpander), DynamicSizeMode.Content);

        readonly ContentView header = new ContentView();

        public SfExpander()
        {
            Spacing = 0;
            header.SetBinding(BackgroundColorProperty, new Binding(nameof(HeaderBackgroundColor), source: this));
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => IsExpanded = !IsExpanded;
            header.GestureRecognizers.Add(tap);
            Children.Add(header);
        }

        public View Header
        {
            get { return (View)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public Color HeaderBackgroundColor
        {
            get { return (Color)GetValue(HeaderBackgroundColorProperty); }
            set { SetValue(HeaderBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Stored only: this stub draws no expand icon, whereas the real SfExpander shows one in
        /// its header in this colour.
        /// </summary>
        public Color IconColor
        {
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }

        public DynamicSizeMode DynamicSizeMode
        {
            get { return (DynamicSizeMode)GetValue(DynamicSizeModeProperty); }
            set { SetValue(DynamicSizeModeProperty, value); }
        }

        /// <summary>
        /// Content is swapped in or out at once, whereas the real SfExpander animates expanding and
        /// collapsing.
        /// </summary>
        static void OnExpandedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var expander = (SfExpander)bindable;
            while (expander.Children.Count > 1)
            {
                expander.Children.RemoveAt(1);
            }
            if (expander.IsExpanded && expander.Content != null)
            {
                expander.Children.Add(expander.Content);
            }
        }
    }
}
