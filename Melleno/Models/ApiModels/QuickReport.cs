/*
 * Models a yearly entry with an optional validity flag, an integer index, and three positive and
 * three negative slots. Each slot is a QuickReportPercent holding a name, a description and a
 * percentage.
 */
namespace Melleno.Models.ApiModels
{
    public class QuickReport
    {
        /// <summary>
        /// Nullable, so a missing value stays null instead of reading as false.
        /// </summary>
        public bool? valid { get; set; }
        public int index { get; set; }
        public string year { get; set; }
        public QuickReportPercent positive1 { get; set; }
        public QuickReportPercent positive2 { get; set; }
        public QuickReportPercent positive3 { get; set; }
        public QuickReportPercent negative1 { get; set; }
        public QuickReportPercent negative2 { get; set; }
        public QuickReportPercent negative3 { get; set; }
    }
    public class QuickReportPercent
    {
        public string name { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Kept as a string, so any parsing into a number is left to callers.
        /// </summary>
        public string percent { get; set; }
    }
}
