// Stands in for Syncfusion.SfDataGrid.XForms.SfDataGrid, DataGridStyle, ColumnSizer, the
// QueryCellStyle and QueryRowHeight event arguments and SfDataGridHelpers
// (Syncfusion.SfDataGrid.XForms): a plain Forms view that shows a DataTable as a grid of labels,
// its column names as row 0 and its rows from 1, styled by GridStyle and then by QueryCellStyle,
// with the heights QueryRowHeight gives. Like a grid on the device, it draws the cells on the
// main thread after the code that set it up has returned.
using System;
using System.Data;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum ColumnSizer
    {
        None,
        Star
    }

    public class SfDataGrid : ContentView
    {
        bool drawPending;

        public event EventHandler<QueryCellStyleEventArgs> QueryCellStyle;

        public event EventHandler<QueryRowHeightEventArgs> QueryRowHeight;

        public object ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                Redraw();
            }
        }
        object itemsSource;

        public DataGridStyle GridStyle
        {
            get { return gridStyle; }
            set
            {
                gridStyle = value;
                Redraw();
            }
        }
        DataGridStyle gridStyle = new DataGridStyle();

        public ColumnSizer ColumnSizer
        {
            get { return columnSizer; }
            set
            {
                columnSizer = value;
                Redraw();
            }
        }
        ColumnSizer columnSizer;

        public double DefaultColumnWidth { get; set; } = 100;

        public double HeaderRowHeight { get; set; } = 40;

        /// <summary>
        /// FrozenColumnsCount, FrozenRowsCount and the two drag flags are stored only: this stub
        /// freezes and drags nothing, whereas the real grid pins those columns and rows and lets
        /// the user reorder them.
        /// </summary>
        public int FrozenColumnsCount { get; set; }

        public int FrozenRowsCount { get; set; }

        public bool AllowDraggingColumn { get; set; }

        public bool AllowDraggingRow { get; set; }

        void Redraw()
        {
            if (!drawPending)
            {
                drawPending = true;
                Device.BeginInvokeOnMainThread(Draw);
            }
        }

        void Draw()
        {
            drawPending = false;
            // Only a DataTable is drawn, so any other source leaves the grid empty, whereas the
            // real SfDataGrid also binds ordinary object collections.
            var table = ItemsSource as DataTable;
            if (table == null)
            {
                Content = null;
                return;
            }
            // Cells sit in a plain Grid with no scrolling or virtualization, so every row is built
            // at once, unlike the real grid.
            var grid = new Grid { ColumnSpacing = 1, RowSpacing = 1, BackgroundColor = GridStyle.GetBorderColor() };
            for (int column = 0; column < table.Columns.Count; column++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ColumnSizer == ColumnSizer.Star ? GridLength.Star : new GridLength(DefaultColumnWidth) });
            }
            for (int rowIndex = 0; rowIndex <= table.Rows.Count; rowIndex++)
            {
                double height = rowIndex == 0 ? HeaderRowHeight : this.GetRowHeight(rowIndex);
                var heightArgs = new QueryRowHeightEventArgs { RowIndex = rowIndex, Height = height };
                QueryRowHeight?.Invoke(this, heightArgs);
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(heightArgs.Handled ? heightArgs.Height : height) });
                for (int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
                {
                    var styleArgs = new QueryCellStyleEventArgs { RowIndex = rowIndex, ColumnIndex = columnIndex, Style = new CellStyle() };
                    QueryCellStyle?.Invoke(this, styleArgs);
                    var cell = new Label
                    {
                        Text = rowIndex == 0 ? table.Columns[columnIndex].ColumnName : table.Rows[rowIndex - 1][columnIndex].ToString(),
                        BackgroundColor = rowIndex == 0 ? GridStyle.GetHeaderBackgroundColor() : GridStyle.GetRecordBackgroundColor(),
                        TextColor = rowIndex == 0 ? GridStyle.GetHeaderForegroundColor() : GridStyle.GetRecordForegroundColor()
                    };
                    if (styleArgs.Handled)
                    {
                        cell.BackgroundColor = styleArgs.Style.BackgroundColor;
                        cell.TextColor = styleArgs.Style.ForegroundColor;
                        cell.FontFamily = styleArgs.Style.Font;
                        cell.FontAttributes = styleArgs.Style.FontAttribute;
                    }
                    grid.Children.Add(cell, columnIndex, rowIndex);
                }
            }
            Content = grid;
        }
    }

    // The colours a grid draws with; a style of the app's own overrides them.
    public class DataGridStyle
    {
        public virtual Color GetBorderColor()
        {
            return Color.LightGray;
        }

        public virtual Color GetHeaderBackgroundColor()
        {
            return Color.LightGray;
        }

        public virtual Color GetHeaderForegroundColor()
        {
            return Color.Black;
        }

        public virtual Color GetRecordBackgroundColor()
        {
            return Color.White;
        }

        public virtual Color GetRecordForegroundColor()
        {
            return Color.Black;
        }
    }

    public class CellStyle
    {
        public Color BackgroundColor { get; set; } = Color.Default;

        public Color ForegroundColor { get; set; } = Color.Default;

        public string Font { get; set; }

        public FontAttributes FontAttribute { get; set; }
    }

    public class QueryCellStyleEventArgs : EventArgs
    {
        public int RowIndex { get; internal set; }

        public int ColumnIndex { get; internal set; }

        public CellStyle Style { get; internal set; }

        public bool Handled { get; set; }
    }

    public class QueryRowHeightEventArgs : EventArgs
    {
        public int RowIndex { get; internal set; }

        public double Height { get; set; }

        public bool Handled { get; set; }
    }

    public static class SfDataGridHelpers
    {
        const double LineHeight = 20;
        const double CellPadding = 10;

        // The height that fits the row's tallest cell, by its lines of text.
        public static double GetRowHeight(this SfDataGrid dataGrid, int rowIndex)
        {
            var table = (DataTable)dataGrid.ItemsSource;
            var texts = rowIndex == 0
                ? table.Columns.Cast<DataColumn>().Select(column => column.ColumnName)
                : table.Rows[rowIndex - 1].ItemArray.Select(value => value.ToString());
            // A row whose tallest cell holds "a\nb\nc" counts 3 lines, giving 3 * 20 + 10 = 70;
            // only newlines are counted, whereas the real helper measures the cells' text.
            int lines = texts.Select(text => text.Split('\n').Length).DefaultIfEmpty(1).Max();
            return lines * LineHeight + CellPadding;
        }
    }
}
