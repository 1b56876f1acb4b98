using Syncfusion.SfDataGrid.XForms;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Grid style of the extract and report tables. TableType "borderless" tells the cell-style
    /// handlers (AddBlockToLayout.DataGrid_QueryCellStyle) to leave out the header colours.
    /// </summary>
    public class GalralorGridStyle : DataGridStyle
    {
        public string TableType { get; set; }
    }
}
