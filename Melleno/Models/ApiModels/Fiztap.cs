/*
 * Per-period record with nullable ev and ho, a sum, and two groups of text buckets prefixed
 * lezart_ and nyitott_ that share identical suffixes.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Fiztap
    {
        public int? ev { get; set; }
        public int? ho { get; set; }
        public string sum { get; set; }

        public string lezart_nincs_kesedelem { get; set; }
        /// <summary>
        /// The numbered suffixes 1_7, 8_15, 16_30, 31_60, 61_90, 91_120 and 121_360 adjoin with no
        /// gap or overlap. Together with the nincs bucket, each group has eight fields; for
        /// example, 120 falls in 91_120 and 121 in 121_360.
        /// </summary>
        public string lezart_kesedelem_1_7 { get; set; }
        public string lezart_kesedelem_8_15 { get; set; }
        public string lezart_kesedelem_16_30 { get; set; }
        public string lezart_kesedelem_31_60 { get; set; }
        public string lezart_kesedelem_61_90 { get; set; }
        public string lezart_kesedelem_91_120 { get; set; }
        public string lezart_kesedelem_121_360 { get; set; }

        public string nyitott_nincs_kesedelem { get; set; }
        public string nyitott_kesedelem_1_7 { get; set; }
        public string nyitott_kesedelem_8_15 { get; set; }
        public string nyitott_kesedelem_16_30 { get; set; }
        public string nyitott_kesedelem_31_60 { get; set; }
        public string nyitott_kesedelem_61_90 { get; set; }
        public string nyitott_kesedelem_91_120 { get; set; }
        public string nyitott_kesedelem_121_360 { get; set; }
    }
}
