// Stands in for Xamarin.CommunityToolkit.UI.Views.Expander (Xamarin.CommunityToolkit): the header,
// and under it the content while expanded; a tap on the header expands or collapses it.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty("Content")]
    public class Expander : StackLayout
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).header.Content = (View)newValue);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander), null, propertyChanged: OnExpandedChanged);
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay, propertyChanged: OnExpandedChanged);

        readonly ContentView header = new ContentView();

        public Expander()
        {
            Spacing = 0;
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

        // Measures the expander again after its content changed size.
        public void ForceUpdateSize()
        {
            InvalidateLayout();
        }

        /// <summary>
        /// Content is added or removed at once, whereas the toolkit's Expander animates the change.
        /// </summary>
        static void OnExpandedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var expander = (Expander)bindable;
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
