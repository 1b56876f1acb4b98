// Stands in for Syncfusion.DataSource.DataSource (Syncfusion.DataSource.Portable): the items a
// list view displays.
using System.Collections.Generic;

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        public List<object> DisplayItems { get; } = new List<object>();
    }
}
