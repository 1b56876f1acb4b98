// Stands in for Syncfusion.ListView.XForms.SfListView, ItemTappedEventArgs, SelectionMode and
// VisualContainer (Syncfusion.SfListView.XForms): a plain Forms view that stacks a row made from
// ItemTemplate for every item of ItemsSource (BindingContext = the item), between the views of
// HeaderTemplate and FooterTemplate, and builds the rows again when ItemsSource or its
// collection changes.
using System;
using System.Collections;
using System.Collections.Specialized;
using Syncfusion.GridCommon.ScrollAxis;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode
    {
        Single,
        Multiple
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnRowsChanged);
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnRowsChanged);
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnRowsChanged);
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), -1.0, propertyChanged: OnRowsChanged);
        public static readonly BindableProperty FooterSizeProperty = BindableProperty.Create(nameof(FooterSize), typeof(double), typeof(SfListView), -1.0, propertyChanged: OnRowsChanged);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness), propertyChanged: OnRowsChanged);
        /// <summary>
        /// SelectionMode and the sticky and scroll bar flags are stored only: this stub selects
        /// nothing, pins no header or footer and shows no scroll bar, unlike the real list.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty IsStickyHeaderProperty = BindableProperty.Create(nameof(IsStickyHeader), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty IsStickyFooterProperty = BindableProperty.Create(nameof(IsStickyFooter), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(SfListView), true);

        /// <summary>
        /// Rows sit in a plain StackLayout with no scrolling or virtualization, so a row is built
        /// for every item, whereas the real SfListView creates only the rows in view and reuses
        /// them.
        /// </summary>
        readonly StackLayout rows = new StackLayout { Spacing = 0 };
        readonly VisualContainer visualContainer = new VisualContainer();

        public SfListView()
        {
            Content = rows;
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public DataTemplate FooterTemplate
        {
            get { return (DataTemplate)GetValue(FooterTemplateProperty); }
            set { SetValue(FooterTemplateProperty, value); }
        }

        public double ItemSize
        {
            get { return (double)GetValue(ItemSizeProperty); }
            set { SetValue(ItemSizeProperty, value); }
        }

        public double FooterSize
        {
            get { return (double)GetValue(FooterSizeProperty); }
            set { SetValue(FooterSizeProperty, value); }
        }

        public Thickness ItemSpacing
        {
            get { return (Thickness)GetValue(ItemSpacingProperty); }
            set { SetValue(ItemSpacingProperty, value); }
        }

        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public bool IsStickyHeader
        {
            get { return (bool)GetValue(IsStickyHeaderProperty); }
            set { SetValue(IsStickyHeaderProperty, value); }
        }

        public bool IsStickyFooter
        {
            get { return (bool)GetValue(IsStickyFooterProperty); }
            set { SetValue(IsStickyFooterProperty, value); }
        }

        public bool IsScrollBarVisible
        {
            get { return (bool)GetValue(IsScrollBarVisibleProperty); }
            set { SetValue(IsScrollBarVisibleProperty, value); }
        }

        public Syncfusion.DataSource.DataSource DataSource { get; } = new Syncfusion.DataSource.DataSource();

        public VisualContainer GetVisualContainer()
        {
            return visualContainer;
        }

        // A tap on the row of an item (the device's or a test's) arrives here.
        public void SendItemTapped(object itemData)
        {
            ItemTapped?.Invoke(this, new ItemTappedEventArgs { ItemData = itemData });
        }

        // A scroll (the device's or a test's) that leaves the given row, counted from 0 with a
        // non-sticky header as row 0, the last one in view.
        public void ScrollToRowIndex(int rowIndex)
        {
            visualContainer.ScrollRows.ScrollTo(rowIndex);
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var listView = (SfListView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= listView.OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += listView.OnCollectionChanged;
            }
            listView.BuildRows();
        }

        static void OnRowsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SfListView)bindable).BuildRows();
        }

        /// <summary>
        /// Any change, even one added item, clears and rebuilds every row, whereas the real list
        /// updates only the rows affected.
        /// </summary>
        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildRows();
        }

        void BuildRows()
        {
            rows.Children.Clear();
            // DisplayItems gets the items unchanged and in source order, whereas the real
            // DataSource applies the list's sorting, filtering and grouping to them.
            DataSource.DisplayItems.Clear();
            if (HeaderTemplate != null)
            {
                rows.Children.Add((View)HeaderTemplate.CreateContent());
            }
            if (ItemsSource != null)
            {
                foreach (object item in ItemsSource)
                {
                    DataSource.DisplayItems.Add(item);
                    if (ItemTemplate != null)
                    {
                        var row = (View)ItemTemplate.CreateContent();
                        row.BindingContext = item;
                        row.HeightRequest = ItemSize;
                        row.Margin = ItemSpacing;
                        rows.Children.Add(row);
                    }
                }
            }
            if (FooterTemplate != null)
            {
                var footer = (View)FooterTemplate.CreateContent();
                footer.HeightRequest = FooterSize;
                footer.IsVisible = FooterSize != 0;
                rows.Children.Add(footer);
            }
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; internal set; }
    }

    public class VisualContainer
    {
        public ScrollAxisBase ScrollRows { get; } = new ScrollAxisBase();
    }
}
