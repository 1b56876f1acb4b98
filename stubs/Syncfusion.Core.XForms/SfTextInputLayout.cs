// Stands in for Syncfusion.XForms.TextInputLayout.SfTextInputLayout and its enums
// (Syncfusion.Core.XForms): a plain Forms view that shows the hint above a row of the leading
// view, the input view and the trailing view.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ViewPosition
    {
        Inside
    }

    public enum ContainerType
    {
        Filled,
        Outlined,
        None
    }

    [ContentProperty("InputView")]
    public class SfTextInputLayout : ContentView
    {
        public static readonly BindableProperty InputViewProperty = BindableProperty.Create(nameof(InputView), typeof(View), typeof(SfTextInputLayout), null, propertyChanged: OnViewChanged);
        public static readonly BindableProperty LeadingViewProperty = BindableProperty.Create(nameof(LeadingView), typeof(View), typeof(SfTextInputLayout), null, propertyChanged: OnViewChanged);
        public static readonly BindableProperty TrailingViewProperty = BindableProperty.Create(nameof(TrailingView), typeof(View), typeof(SfTextInputLayout), null, propertyChanged: OnViewChanged);
        public static readonly BindableProperty HintProperty = BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), null);
        public static readonly BindableProperty ContainerBackgroundColorProperty = BindableProperty.Create(nameof(ContainerBackgroundColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty InputViewPaddingProperty = BindableProperty.Create(nameof(InputViewPadding), typeof(Thickness), typeof(SfTextInputLayout), default(Thickness));
        public static readonly BindableProperty LeadingViewPositionProperty = BindableProperty.Create(nameof(LeadingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Inside);
        public static readonly BindableProperty OutlineCornerRadiusProperty = BindableProperty.Create(nameof(OutlineCornerRadius), typeof(double), typeof(SfTextInputLayout), 0.0);
        /// <summary>
        /// No eye icon is added in this stub, so a password entry can't be revealed; Syncfusion's
        /// layout adds a visibility toggle when this is true.
        /// </summary>
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = BindableProperty.Create(nameof(EnablePasswordVisibilityToggle), typeof(bool), typeof(SfTextInputLayout), false);
        /// <summary>
        /// ContainerType, OutlineCornerRadius, FocusedColor, UnfocusedColor and LeadingViewPosition
        /// are only stored here, while Syncfusion draws the filled or outlined container and colors
        /// it by focus.
        /// </summary>
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Filled);
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create(nameof(FocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty UnfocusedColorProperty = BindableProperty.Create(nameof(UnfocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);

        readonly StackLayout row = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };

        public SfTextInputLayout()
        {
            // The hint is a fixed label above the row and stays there after text is typed, while
            // Syncfusion shows the hint inside the container and floats it up on focus or text.
            var hintLabel = new Label();
            hintLabel.SetBinding(Label.TextProperty, new Binding(nameof(Hint), source: this));
            row.SetBinding(BackgroundColorProperty, new Binding(nameof(ContainerBackgroundColor), source: this));
            row.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding(nameof(InputViewPadding), source: this));
            Content = new StackLayout { Spacing = 0, Children = { hintLabel, row } };
        }

        public View InputView
        {
            get { return (View)GetValue(InputViewProperty); }
            set { SetValue(InputViewProperty, value); }
        }

        public View LeadingView
        {
            get { return (View)GetValue(LeadingViewProperty); }
            set { SetValue(LeadingViewProperty, value); }
        }

        public View TrailingView
        {
            get { return (View)GetValue(TrailingViewProperty); }
            set { SetValue(TrailingViewProperty, value); }
        }

        public string Hint
        {
            get { return (string)GetValue(HintProperty); }
            set { SetValue(HintProperty, value); }
        }

        public Color ContainerBackgroundColor
        {
            get { return (Color)GetValue(ContainerBackgroundColorProperty); }
            set { SetValue(ContainerBackgroundColorProperty, value); }
        }

        public Thickness InputViewPadding
        {
            get { return (Thickness)GetValue(InputViewPaddingProperty); }
            set { SetValue(InputViewPaddingProperty, value); }
        }

        public ViewPosition LeadingViewPosition
        {
            get { return (ViewPosition)GetValue(LeadingViewPositionProperty); }
            set { SetValue(LeadingViewPositionProperty, value); }
        }

        public double OutlineCornerRadius
        {
            get { return (double)GetValue(OutlineCornerRadiusProperty); }
            set { SetValue(OutlineCornerRadiusProperty, value); }
        }

        public bool EnablePasswordVisibilityToggle
        {
            get { return (bool)GetValue(EnablePasswordVisibilityToggleProperty); }
            set { SetValue(EnablePasswordVisibilityToggleProperty, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public Color FocusedColor
        {
            get { return (Color)GetValue(FocusedColorProperty); }
            set { SetValue(FocusedColorProperty, value); }
        }

        public Color UnfocusedColor
        {
            get { return (Color)GetValue(UnfocusedColorProperty); }
            set { SetValue(UnfocusedColorProperty, value); }
        }

        static void OnViewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (SfTextInputLayout)bindable;
            layout.row.Children.Clear();
            foreach (var view in new[] { layout.LeadingView, layout.InputView, layout.TrailingView })
            {
                if (view != null)
                {
                    layout.row.Children.Add(view);
                }
            }
        }
    }
}
