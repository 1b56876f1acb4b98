/*
 * Turns API block objects into Xamarin.Forms views and appends them to a caller's StackLayout.
 * AddBlock sends a block with text to a single label and a block with rows to AddTable, which
 * renders by table_type: a Syncfusion data grid inside a rounded border for "bordered", a grid of
 * equal-width labels for "borderless", or a grid of content-sized labels with an icon before each
 * first-column cell for "bulletlist". Text labels, the one-row fallback label and grid cell labels
 * go through SetAlign and then SetAttributes, which sets the font style and, through RemoveRange,
 * deletes text ranges that the view model's switches turn off. Two static handlers restyle data
 * grid cells and grow rows, and the cell handler reads the table type from the grid's
 * GalralorGridStyle, so every grid it serves needs that style.
 */
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Data;

namespace Melleno.Logic.Helpers
{
    public class AddBlockToLayout
    {
        /// <summary>
        /// Text wins over rows: a block with both gets only a label, and a block with neither, or
        /// with an empty rows list, adds nothing. On the text path the first flag makes the label
        /// bold in SetAttributes.
        /// </summary>
        public static void AddBlock(Models.ApiModels.Blokk block, StackLayout stackLayout, bool first, CegtortenetCegkivonatBaseViewModel rovatSetting, int rowId = 0)
        {
            if (block.text != null)
            {
                AddText(block, stackLayout, first, rovatSetting);

                return;
            }
            if (block.rows != null && block.rows.Count > 0)
            {
                AddTable(block, stackLayout, rovatSetting, first, rowId);

                return;
            }
        }


        /// <summary>
        /// Alignment is set before attributes, and SetAttributes may shorten the text by removing
        /// hidden ranges before the label is added to the layout.
        /// </summary>
        private static void AddText(Models.ApiModels.Blokk block, StackLayout stackLayout, bool first, CegtortenetCegkivonatBaseViewModel rovatSetting)
        {
            var blockContent = new Label()
            {
                Text = block.text,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                LineHeight = 1,
                VerticalTextAlignment = TextAlignment.Center,
            };

            SetAlign(block, blockContent);
            SetAttributes(block, blockContent, first, rovatSetting);

            stackLayout.Children.Add(blockContent);
        }

        /// <summary>
        /// Called only for the footnote that follows a table whose first row marks a cell with a
        /// trailing asterisk. Unlike AddText, it fixes the font size at 14 and applies no
        /// attributes, so the footnote is never bold or trimmed.
        /// </summary>
        private static void AddTypeChangeText(Models.ApiModels.Blokk block, StackLayout stackLayout, bool first, CegtortenetCegkivonatBaseViewModel rovatSetting)
        {
            var blockContent = new Label()
            {
                Text = block.text,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                FontSize = 14,
                LineHeight = 1,
                VerticalTextAlignment = TextAlignment.Center,
            };

            SetAlign(block, blockContent);

            stackLayout.Children.Add(blockContent);
        }

        /// <summary>
        /// Renders by exact match on table_type; a value other than "bordered", "borderless" or
        /// "bulletlist" adds nothing. Each of the three paths rewrites every cell's text in the
        /// source block: null becomes an empty string and each literal backslash-n pair becomes a
        /// CRLF line break, so the block's data is changed.
        /// </summary>
        private static void AddTable(Models.ApiModels.Blokk block, StackLayout stackLayout, CegtortenetCegkivonatBaseViewModel rovatSetting, bool first, int rowId)
        {
            // Only the bordered path sets this, when a first-row cell ends with an asterisk; it
            // makes the method append the footnote after the table.
            bool isFormatChangeNeeded = false;

            if (block.table_type == "bordered")
            {
                // The border wraps the data grid and is what reaches the layout when the table has
                // two or more rows.
                var borderContent = new SfBorder
                {
                    Margin = new Thickness(0, 10, 0, 20),
                    BorderColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"],
                    BackgroundColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"],
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BorderWidth = 1,
                    CornerRadius = new Thickness(7, 7, 7, 7),
                };

                if (block.table_type == "borderless")
                {
                    borderContent.BorderWidth = 0;
                    borderContent.CornerRadius = new Thickness(0);
                }

                // A header row height of zero hides the generated column headers, so the first
                // data row acts as the visible heading. One frozen row and one frozen column keep
                // that heading and the first column in place while scrolling. DefaultColumnWidth
                // 120 is used again below to size narrow tables.
                var dataGridContent = new SfDataGrid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                    Padding = new Thickness(1, 1, 1, 1),
                    HeaderRowHeight = 0,
                    DefaultColumnWidth = 120,
                    FrozenColumnsCount = 1,
                    FrozenRowsCount = 1,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    AllowDraggingColumn = false,
                    AllowDraggingRow = false,
                };

                if (block.table_type == "borderless")
                {
                    dataGridContent.BackgroundColor = Color.Transparent;
                    dataGridContent.FrozenColumnsCount = 0;
                    dataGridContent.FrozenRowsCount = 0;
                    dataGridContent.Padding = 0;
                    dataGridContent.ColumnSizer = ColumnSizer.Star;
                }

                // Columns are named by position ("0", "1", ...), so cells are written by their
                // index string.
                DataTable tableData = new DataTable();

                // The widest row sets the column count, with a floor of one: rows with 2 cells, 3
                // cells and null cells give 3 columns.
                int columnCount = 1;

                foreach (var tablasor in block.rows)
                {
                    columnCount = Math.Max(columnCount, tablasor.cells?.Count ?? 0);
                }

                for (int cc = 0; cc < columnCount; cc++)
                {
                    tableData.Columns.Add(cc.ToString());
                }

                int trow = -1, tcol = -1;

                // Collects each first-row cell's text followed by a space, e.g. cells "A" and "B"
                // give "A B ". It is shown as a label when the block has fewer than two rows.
                string firstRowContent = "";

                foreach (var tablasor in block.rows)
                {
                    var row1 = tableData.NewRow();

                    // trow counts source rows, including rows without cells, so trow 0 is always
                    // the first source row even when that row adds nothing to the table.
                    trow++;
                    tcol = -1;
                    if (tablasor.cells != null && tablasor.cells.Count > 0)
                    {
                        foreach (var blockItem in tablasor.cells)
                        {
                            tcol++;

                            // Empty text replaces null so the Replace and EndsWith calls below can
                            // run; the result is written back into the cell object.
                            if (blockItem.text == null)
                            {
                                blockItem.text = "";
                            }
                            blockItem.text = blockItem.text.Replace("\\n", "\r\n");

                            if (trow == 0)
                            {
                                firstRowContent = firstRowContent + blockItem.text + " ";
                            }

                            // Any first-row cell ending in an asterisk flags the table for the
                            // footnote.
                            if (trow == 0 && blockItem.text.EndsWith("*"))
                            {
                                isFormatChangeNeeded = true;
                            }

                            row1[tcol.ToString()] = blockItem.text;

                        }

                        // Pads short rows with empty strings up to columnCount; e.g. with 3
                        // columns, a one-cell row gets "" in columns "1" and "2".
                        while (tcol < columnCount-1)
                        {
                            tcol++;
                            row1[tcol.ToString()] = "";
                        }
                        // Rows without cells never reach the DataTable, so its row count can be
                        // lower than block.rows.Count.
                        tableData.Rows.Add(row1);
                    }
                }

                // The same static handlers serve every data grid and tell grids apart only through
                // the sender and its GridStyle.
                dataGridContent.QueryCellStyle += DataGrid_QueryCellStyle;
                dataGridContent.QueryRowHeight += DataGrid_QueryRowHeight;


                if (block.table_type == "borderless")
                {
                    dataGridContent.GridStyle = new GalralorGridStyle { TableType = "borderless" };
                }
                else
                {
                    dataGridContent.GridStyle = new GalralorGridStyle();
                }

                dataGridContent.ItemsSource = tableData;

                // Height is estimated at 40 units per DataTable row and capped at 300: 5 rows give
                // 200, while 10 rows give 400 and are capped at 300. The grid and the border both
                // get this height.
                double gridheight = 40 * tableData.Rows.Count;

                if (gridheight > 300)
                {
                    gridheight = 300;
                }

                dataGridContent.HeightRequest = gridheight;

                borderContent.Content = dataGridContent;
                dataGridContent.HeightRequest = gridheight;
                borderContent.HeightRequest = gridheight;

                if (block.table_type == "bordered")
                {
                    // Screen width in device-independent units is pixel width divided by density.
                    // If all columns at the default width fit, grid and border are fixed to that
                    // width and centered; e.g. 2 columns give 240, under 360 on a 1080-pixel
                    // screen of density 3, while 3 columns give 360, which is not less, so the
                    // table keeps filling the width.
                    if (((DataTable)dataGridContent.ItemsSource).Columns.Count * dataGridContent.DefaultColumnWidth < DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density)
                    {
                        dataGridContent.WidthRequest = ((DataTable)dataGridContent.ItemsSource).Columns.Count * dataGridContent.DefaultColumnWidth;
                        borderContent.HorizontalOptions = LayoutOptions.Center;
                        borderContent.WidthRequest = ((DataTable)dataGridContent.ItemsSource).Columns.Count * dataGridContent.DefaultColumnWidth;
                    }
                }

                // With fewer than two source rows, the first row is shown as one label of its
                // joined cell text instead of the grid. That label uses the block's own alignment
                // and attributes and is never made bold by first.
                if (block.rows.Count<2)
                {
                    var blockContent = new Label()
                    {
                        Text = firstRowContent,
                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                        LineHeight = 1,
                        VerticalTextAlignment = TextAlignment.Center,
                    };

                    SetAlign(block, blockContent);
                    SetAttributes(block, blockContent, false, rovatSetting);

                    stackLayout.Children.Add(blockContent);
                }
                else if (block.table_type == "borderless")
                {
                    stackLayout.Children.Add(borderContent);
                }
                else
                {
                    stackLayout.Children.Add(borderContent);
                }
            }
            else if (block.table_type == "borderless")

            {
                ScrollView sv = new ScrollView();
                sv.Orientation = ScrollOrientation.Horizontal;

                // Star-sized columns split the available width equally, and each auto-height row
                // sizes to its tallest label.
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(0, 0, 0, 0),
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };

                int columnCount = 1;

                foreach (var tablasor in block.rows)
                {
                    // One auto-height row definition is added per source row, including rows
                    // without cells, so such a row stays empty in the grid.
                    grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                    columnCount = Math.Max(columnCount, tablasor.cells?.Count ?? 0);
                }

                for (int cc = 0; cc < columnCount; cc++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }


                int trow = -1, tcol = -1;

                foreach (var tablasor in block.rows)
                {
                    trow++;
                    tcol = -1;
                    if (tablasor.cells != null && tablasor.cells.Count > 0)
                    {
                        foreach (var blockItem in tablasor.cells)
                        {
                            tcol++;

                            if (blockItem.text == null)
                            {
                                blockItem.text = "";
                            }

                            blockItem.text = blockItem.text.Replace("\\n", "\r\n");

                            var label = new Label()
                            {
                                Text = blockItem.text,
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                LineHeight = 1,
                                Padding = new Thickness(5, 5, 5, 5),
                            };

                            // Cell labels take alignment and attributes from the cell itself, not
                            // from the block, and first is always false here.
                            SetAlign(blockItem, label);
                            SetAttributes(blockItem, label, false, rovatSetting);

                            // The label goes into column tcol and row trow. trow follows the
                            // source row index, so it lines up with the row definitions added
                            // above.
                            grid.Children.Add(label, tcol, trow);
                        }

                        // Empty filler labels give a short row the same background in each
                        // remaining column.
                        while (tcol < columnCount - 1)
                        {
                            tcol++;

                            var fillerLabel = new Label()
                            {
                                Text = "",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                HorizontalTextAlignment = TextAlignment.Center,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1,
                                MaxLines = 1,
                            };

                            grid.Children.Add(fillerLabel, tcol, trow);
                        }
                    }
                }

                stackLayout.Children.Add(grid);
            }
            else if (block.table_type == "bulletlist")

            {
                ScrollView sv = new ScrollView();
                sv.Orientation = ScrollOrientation.Horizontal;

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(0, 0, 0, 0),
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };

                int columnCount = 1;

                foreach (var tablasor in block.rows)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                    columnCount = Math.Max(columnCount, tablasor.cells?.Count ?? 0);
                }

                for (int cc = 0; cc < columnCount; cc++)
                {
                    // Auto-width columns size to their widest content instead of sharing the width
                    // equally as in the borderless grid.
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                }


                int trow = -1, tcol = -1;

                foreach (var tablasor in block.rows)
                {
                    trow++;
                    tcol = -1;
                    if (tablasor.cells != null && tablasor.cells.Count > 0)
                    {
                        foreach (var blockItem in tablasor.cells)
                        {
                            tcol++;

                            if (blockItem.text == null)
                            {
                                blockItem.text = "";
                            }

                            blockItem.text = blockItem.text.Replace("\\n", "\r\n");

                            Label label = new Label();

                            // The first cell of each row gets an icon span followed by a span with
                            // the cell text. The icon font family is named per platform: a font
                            // name on iOS and a file reference elsewhere. Other cells are plain
                            // labels like those of the borderless grid.
                            if (tcol == 0)
                            {
                                label = new Label()
                                {
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    LineHeight = 1,
                                    Padding = new Thickness(5, 5, 5, 5),
                                };

                                var fs = new FormattedString();
                                fs.Spans.Add(new Span { FontFamily = Device.RuntimePlatform == "iOS" ? "Material Design Icons" : "materialdesignicons-webfont.ttf#", Text = "\U000F0764", LineHeight = 1, FontSize = 16, TextColor = (Color)Xamarin.Forms.Application.Current.Resources["HeadingTextColor"] });
                                fs.Spans.Add(new Span
                                {
                                    Text = blockItem.text,
                                    Style = (Style)Application.Current.Resources["SpanNormalStyle"],
                                    LineHeight = 1,
                                });
                                label.FormattedText = fs;

                            }
                            else
                            {
                                label = new Label()
                                {
                                    Text = blockItem.text,
                                    Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                    BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    LineHeight = 1,
                                    Padding = new Thickness(5, 5, 5, 5),
                                };
                            }

                            // The bullet label uses FormattedText, so SetAttributes hides by
                            // index in its last span, which holds the cell text.
                            SetAlign(blockItem, label);
                            SetAttributes(blockItem, label, false, rovatSetting);

                            grid.Children.Add(label, tcol, trow);
                        }

                        while (tcol < columnCount - 1)
                        {
                            tcol++;

                            var fillerLabel = new Label()
                            {
                                Text = "",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                HorizontalTextAlignment = TextAlignment.Center,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1,
                                MaxLines = 1,
                            };

                            grid.Children.Add(fillerLabel, tcol, trow);
                        }
                    }
                }

                stackLayout.Children.Add(grid);

            }

            // The footnote goes after the table, or after the fallback label when the table has
            // only one row.
            if (isFormatChangeNeeded)
            {
                AddTypeChangeText(new Models.ApiModels.Blokk() { text = "*Cégformaváltás éve" }, stackLayout, first, rovatSetting);
            }
        }


        /// <summary>
        /// Missing or unlisted align values fall back to center, the same as Align.center.
        /// </summary>
        private static void SetAlign(Models.ApiModels.Blokk block, Label blockContent)
        {
            switch (block.align)
            {
                case Align.center:
                    blockContent.HorizontalTextAlignment = TextAlignment.Center;
                    break;
                case Align.left:
                    blockContent.HorizontalTextAlignment = TextAlignment.Start;
                    break;
                case Align.right:
                    blockContent.HorizontalTextAlignment = TextAlignment.End;
                    break;
                default:
                    blockContent.HorizontalTextAlignment = TextAlignment.Center;
                    break;
            }
        }
        private static void SetIndent(Models.ApiModels.Blokk block, Label blockContent)
        {
            if (block.indented)
            {
                blockContent.Margin = new Thickness(20, 0, 0, 0);
            }
        }

        /// <summary>
        /// Attributes run from highest index to lowest, so removing a later range does not move the
        /// start of an earlier one; e.g. removing index 10, length 3 before index 2, length 4
        /// leaves the second range where its index says. Each attribute with bold or italic
        /// overwrites FontAttributes, so the lowest-index such attribute decides the style, and
        /// first then forces Bold over it, dropping any italic.
        /// </summary>
        private static void SetAttributes(Models.ApiModels.Blokk block, Label blockContent, bool first, CegtortenetCegkivonatBaseViewModel rovatSetting)
        {
            if (block.attributes != null && block.attributes.Count > 0)
            {
                foreach (var attributum in block.attributes.OrderByDescending(x => x.index))
                {
                    if (attributum.bold)
                    {
                        blockContent.FontAttributes = FontAttributes.Bold;
                    }
                    if (attributum.italic)
                    {
                        blockContent.FontAttributes = FontAttributes.Italic;
                    }
                    if (attributum.bold && attributum.italic)
                    {
                        blockContent.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
                    }

                    // An index or length outside the current text is limited to the text's
                    // bounds before removal.
                    try
                    {
                        // Ownership-percentage ranges are removed when CollectedOwnerInformation
                        // is off, and publication-date ranges when DateOfPublicationBulletin is
                        // off. An exception from either check or removal is discarded, and the
                        // loop goes on with the next attribute.
                        if (attributum.data_type == DataType.ownershipPercentages && !rovatSetting.CollectedOwnerInformation)
                        {
                            RemoveRange(blockContent, (int)attributum.index, (int)attributum.length);
                        }
                        else if (attributum.data_type == DataType.publicationDate && !rovatSetting.DateOfPublicationBulletin)
                        {
                            RemoveRange(blockContent, (int)attributum.index, (int)attributum.length);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (first)
            {
                blockContent.FontAttributes = FontAttributes.Bold;
            }
        }

        /// <summary>
        /// Edits the plain Text when it is set; only when Text is null does it edit the last span
        /// of FormattedText. For example, text "Owner 50%" (9 characters) with index 6 and length
        /// 10 gives start 6 and count 3, leaving "Owner ". A negative index starts at 0, while an
        /// index past the end or a negative length removes nothing.
        /// </summary>
        private static void RemoveRange(Label blockContent, int index, int length)
        {
            var span = blockContent.Text == null ? blockContent.FormattedText?.Spans.LastOrDefault() : null;
            var text = span != null ? span.Text : blockContent.Text;
            if (text == null)
            {
                return;
            }
            int start = Math.Max(0, Math.Min(index, text.Length));
            int count = Math.Max(0, Math.Min(length, text.Length - start));
            text = text.Remove(start, count);
            if (span != null)
            {
                span.Text = text;
            }
            else
            {
                blockContent.Text = text;
            }
        }


        /// <summary>
        /// Row index 1 is the first data row, because row 0 is the zero-height header. In a
        /// bordered grid that row gets the button color and white text, bold except in the first
        /// column, and every other row gets a white background with bold text. In a borderless grid
        /// every cell gets the regular font with no color change. Setting Handled tells the grid to
        /// use this style.
        /// </summary>
        private static void DataGrid_QueryCellStyle(object sender, QueryCellStyleEventArgs e)
        {
            var dataGrid = sender as SfDataGrid;

            // Applying style based on RowIndex and ColumnIndex. 
            if (e.RowIndex == 1)
            {
                if ((dataGrid.GridStyle as GalralorGridStyle).TableType == "borderless")
                {
                    e.Style.FontAttribute = FontAttributes.None;
                    // Font names differ per platform: iOS takes the font name, while other
                    // platforms take a file#name reference.
                    e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#AvenirNext-Regular";
                }
                else
                {
                    e.Style.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["NormalButtonBackgroundColor"];
                    e.Style.ForegroundColor = Color.White;
                    if (e.ColumnIndex == 0)
                    {
                        e.Style.FontAttribute = FontAttributes.None;
                        e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#AvenirNext-Regular";
                    }
                    else
                    {
                        e.Style.FontAttribute = FontAttributes.Bold;
                        e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
                    }
                }            
            }
            else
            {
                if (e.ColumnIndex == 0)
                {
                    if ((dataGrid.GridStyle as GalralorGridStyle).TableType == "borderless")
                    {
                        e.Style.FontAttribute = FontAttributes.None;
                        e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#AvenirNext-Regular";
                    }
                    else
                    {
                        e.Style.BackgroundColor = Color.White;
                        e.Style.ForegroundColor = (Color)Xamarin.Forms.Application.Current.Resources["NormalTextColor"];
                        e.Style.FontAttribute = FontAttributes.Bold;
                        e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
                    }
                }
                else
                {
                    if ((dataGrid.GridStyle as GalralorGridStyle).TableType == "borderless")
                    {
                        e.Style.FontAttribute = FontAttributes.None;
                        e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#AvenirNext-Regular";
                    }
                    else
                    {
                        e.Style.BackgroundColor = Color.White;
                        e.Style.ForegroundColor = (Color)Xamarin.Forms.Application.Current.Resources["NormalTextColor"];
                        e.Style.FontAttribute = FontAttributes.Bold;
                        e.Style.Font = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
                    }
                }
            }
            e.Handled = true;
        }
       
        /// <summary>
        /// Rows after the first data row get 10 units more than the grid's own measured height for
        /// them; the header and the first data row keep their defaults.
        /// </summary>
        private static void DataGrid_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            var dataGrid = sender as SfDataGrid;
            if (e.RowIndex > 1)
            {
                e.Height = dataGrid.GetRowHeight(e.RowIndex) + 10;
                e.Handled = true;
            }
        }

    }
}
