// Stands in for Syncfusion.XForms.TabView.SfTabView, SfTabItem and TabItemTappedEventArgs
// (Syncfusion.Core.XForms): a row of tab titles above the selected item; tapping a title selects
// its item and raises TabItemTapped.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    [ContentProperty("Items")]
    public class SfTabView : ContentView
    {
        readonly StackLayout titles = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly ContentView selected = new ContentView();

        public SfTabView()
        {
            Items.CollectionChanged += (sender, e) => ShowItems();
            Content = new StackLayout { Spacing = 0, Children = { titles, selected } };
        }

        public event EventHandler<TabItemTappedEventArgs> TabItemTapped;

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();

        void ShowItems()
        {
            titles.Children.Clear();
            foreach (var item in Items)
            {
                var title = new Label { HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center };
                title.SetBinding(Label.TextProperty, new Binding(nameof(SfTabItem.Title), source: item));
                title.SetBinding(Label.FontAttributesProperty, new Binding(nameof(SfTabItem.TitleFontAttributes), source: item));
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) =>
                {
                    selected.Content = item;
                    TabItemTapped?.Invoke(this, new TabItemTappedEventArgs { TabItem = item });
                };
                title.GestureRecognizers.Add(tap);
                titles.Children.Add(title);
            }
            // An item removed while selected is replaced by the first item, or by nothing when
            // Items is empty. Apart from that, a title tap is the only way to change the
            // selection: this stub has no SelectedIndex and no swiping, unlike Syncfusion's
            // SfTabView.
            if (!Items.Contains(selected.Content as SfTabItem))
            {
                selected.Content = Items.Count > 0 ? Items[0] : null;
            }
        }
    }

    // The item's Content is the tab's page; the tab view shows the selected item itself.
    public class SfTabItem : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfTabItem), null);
        public static readonly BindableProperty TitleFontAttributesProperty = BindableProperty.Create(nameof(TitleFontAttributes), typeof(FontAttributes), typeof(SfTabItem), FontAttributes.None);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public FontAttributes TitleFontAttributes
        {
            get { return (FontAttributes)GetValue(TitleFontAttributesProperty); }
            set { SetValue(TitleFontAttributesProperty, value); }
        }
    }

    public class TabItemTappedEventArgs : EventArgs
    {
        public SfTabItem TabItem { get; internal set; }
    }
}
