/*
 * Four MerlegEvLeiro values of identical shape, a MerlegTablazat, and typechange with its text.
 * All are null when their keys are absent.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Penzugy
    {
        public MerlegEvLeiro arbevetel { get; set; }
        public MerlegEvLeiro bevetel { get; set; }
        public MerlegEvLeiro aeeredmeny { get; set; }
        public MerlegEvLeiro jovedelem { get; set; }
        public MerlegTablazat tablazat { get; set; }
        public string typechange { get; set; }
        public string typechange_text { get; set; }
    }
}
