// Stands in for Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer and DrawerSettings
// (Syncfusion.Core.XForms here): the main view with a drawer of a header and a content view over
// it, shown while the drawer is open.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    [ContentProperty("ContentView")]
    public class SfNavigationDrawer : Grid
    {
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfNavigationDrawer)bindable).main.Content = (View)newValue);
        public static readonly BindableProperty DrawerSettingsProperty = BindableProperty.Create(nameof(DrawerSettings), typeof(DrawerSettings), typeof(SfNavigationDrawer), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfNavigationDrawer)bindable).ShowDrawer(), defaultValueCreator: bindable => new DrawerSettings());
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false,
            propertyChanged: (bindable, oldValue, newValue) => ((SfNavigationDrawer)bindable).ShowDrawer());

        readonly Xamarin.Forms.ContentView main = new Xamarin.Forms.ContentView();
        /// <summary>
        /// The drawer is pinned to the bottom of the grid, over the main view, and only appears or
        /// hides, with no slide and no swipe; Syncfusion's drawer slides in from a side of the
        /// page.
        /// </summary>
        readonly StackLayout drawer = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.End, IsVisible = false };

        public SfNavigationDrawer()
        {
            Children.Add(main);
            Children.Add(drawer);
        }

        public View ContentView
        {
            get { return (View)GetValue(ContentViewProperty); }
            set { SetValue(ContentViewProperty, value); }
        }

        public DrawerSettings DrawerSettings
        {
            get { return (DrawerSettings)GetValue(DrawerSettingsProperty); }
            set { SetValue(DrawerSettingsProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public void ToggleDrawer()
        {
            IsOpen = !IsOpen;
        }

        /// <summary>
        /// This runs only when IsOpen or DrawerSettings itself is set, so views or a height changed
        /// on the current DrawerSettings show only after the next such change.
        /// </summary>
        void ShowDrawer()
        {
            drawer.Children.Clear();
            foreach (var view in new[] { DrawerSettings.DrawerHeaderView, DrawerSettings.DrawerContentView })
            {
                if (view != null)
                {
                    drawer.Children.Add(view);
                }
            }
            drawer.HeightRequest = DrawerSettings.DrawerHeight;
            drawer.IsVisible = IsOpen;
        }
    }

    public class DrawerSettings : BindableObject
    {
        public static readonly BindableProperty DrawerHeaderViewProperty = BindableProperty.Create(nameof(DrawerHeaderView), typeof(View), typeof(DrawerSettings), null);
        public static readonly BindableProperty DrawerContentViewProperty = BindableProperty.Create(nameof(DrawerContentView), typeof(View), typeof(DrawerSettings), null);
        public static readonly BindableProperty DrawerHeightProperty = BindableProperty.Create(nameof(DrawerHeight), typeof(double), typeof(DrawerSettings), -1.0);

        public View DrawerHeaderView
        {
            get { return (View)GetValue(DrawerHeaderViewProperty); }
            set { SetValue(DrawerHeaderViewProperty, value); }
        }

        public View DrawerContentView
        {
            get { return (View)GetValue(DrawerContentViewProperty); }
            set { SetValue(DrawerContentViewProperty, value); }
        }

        public double DrawerHeight
        {
            get { return (double)GetValue(DrawerHeightProperty); }
            set { SetValue(DrawerHeightProperty, value); }
        }
    }
}
