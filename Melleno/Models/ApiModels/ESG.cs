/*
 * Text values with index, percent and valid each paired with a _new partner, plus separate
 * e_index, s_index and g_index. Both valid flags are nullable.
 */
namespace Melleno.Models.ApiModels
{
    public class ESG
    {
        public string index { get; set; }
        public string percent { get; set; }
        public bool? valid { get; set; }
        public bool? valid_new { get; set; }
        public string index_new { get; set; }

        public string e_index { get; set; }
        public string s_index { get; set; }
        public string g_index { get; set; }
        public string percent_new { get; set; }
    }
}
