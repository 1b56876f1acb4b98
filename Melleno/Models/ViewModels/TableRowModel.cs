using System.Collections.Generic;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// One row of a table that the analysis builds before turning it into a DataTable.
    /// </summary>
    public class TableRowModel
    {
        public List<string> cells { get; set; } = new List<string>();
    }
}
