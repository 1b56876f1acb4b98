using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// A subsection of a Rovat, made of text blocks and tables.
    /// </summary>
    public class Alrovat
    {
        public string id { get; set; }
        public List<Blokk> blocks { get; set; }
    }

    /// <summary>
    /// A text block, or a table when rows is filled; table_type is bordered, borderless or
    /// bulletlist.
    /// </summary>
    public class Blokk
    {
        public string text { get; set; }
        public string table_type { get; set; }
        public List<TablaSor> rows { get; set; }
        public Align? align { get; set; }
        public bool indented { get; set; }
        public List<Attributum> attributes { get; set; }
    }

    /// <summary>
    /// Formatting of the text span starting at index with the given length.
    /// </summary>
    public class Attributum
    {
        public int? index { get; set; }
        public int? length { get; set; }
        public bool bold { get; set; }
        public bool italic { get; set; }
        public DataType data_type { get; set; }
    }
}
