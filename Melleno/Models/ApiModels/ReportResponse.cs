/*
 * Gathers a whole report into one object, with one property per section, each typed by its own
 * class, plus a nincsjog list of strings. The sections are independent reference properties, so
 * any of them stays null when it is not filled.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class ReportResponse : BaseResponse
    {
        public List<string> nincsjog { get; set; }

        public Alapadatok alapadatok { get; set; }
        public Kockazat kockazat { get; set; }
        public Penzugy penzugy { get; set; }
        public Kerhitel kerhitel { get; set; }
        public EgyebInfo egyeb_info { get; set; }
        public PozNeg2 pozneg { get; set; }
        public ArbevAEE arbevaee { get; set; }
        public SJToke sjtoke { get; set; }
        public TulajVez tulajvez { get; set; }
        public Epites epites { get; set; }
        /// <summary>
        /// Maps string keys directly to int values without a dedicated class.
        /// </summary>
        public Dictionary<string, int> letszam { get; set; }
        public List<Vtulaj> vtulaj { get; set; }
        /// <summary>
        /// vtulajIndex and vtulajIndex2 are plain ints, so they read 0 when unset.
        /// </summary>
        public int vtulajIndex { get; set; }
        public int vtulajIndex2 { get; set; }
        public Cegcsoport cegcsoport { get; set; }
        public TechInfo techinfo { get; set; }

        public KkvBesorolas kkv_besorolas { get; set; }

        public ESG esg { get; set; }

        public ExportIndex exportkepessegi { get; set; }

        public QuickReport quickreport { get; set; }

        public Stability stability { get; set; }
    }
}
