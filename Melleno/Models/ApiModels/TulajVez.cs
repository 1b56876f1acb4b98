using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds three lists, tulajdonosok, cegjog and zrttulajdonosok, each with an int index that
    /// defaults to 0. Nothing here keeps an index within its list's bounds.
    /// </summary>
    public class TulajVez
    {
        public List<Tulajdonos> tulajdonosok { get; set; }
        public List<Cegjog> cegjog { get; set; }
        public List<ZrtTulajdonos> zrttulajdonosok { get; set; }
        public int cegjogIndex { get; set; }
        public int tulajdonosokIndex { get; set; }
        public int zrttulajdonosokIndex { get; set; }
    }
}
