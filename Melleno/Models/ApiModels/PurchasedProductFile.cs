/*
 * file_index, displayname, filename and extension as text, with an int size beside a separate text
 * displaysize.
 */
namespace Melleno.Models.ApiModels
{
    public class PurchasedProductFile
    {
        public string file_index { get; set; }
        public string displayname { get; set; }
        public string filename { get; set; }
        public string extension { get; set; }
        public int size { get; set; }
        public string displaysize { get; set; }
    }
}
