using System.Collections.Generic;
using Xamarin.Forms;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds a titled entry with subtitle and alrovat lists, and also keeps a Xamarin.Forms
    /// StackLayout reference beside the data.
    /// </summary>
    public class Rovat
    {
        public int rowid { get; set; }
        public string id { get; set; }
        public string title { get; set; }
        public bool hideTitle { get; set; }
        public List<SubTitle> subtitles { get; set; }
        public List<Alrovat> alrovatok { get; set; } 

        public StackLayout ViewLayout { get; set; }

        public int index { get; set; }

        /// <summary>
        /// Yields id, a colon and a space, then title. For example, id "3" and title "Cash" give
        /// "3: Cash"; a null part concatenates as empty.
        /// </summary>
        public override string ToString()
        {
            return id + ": " + title;
        }
    }
}
