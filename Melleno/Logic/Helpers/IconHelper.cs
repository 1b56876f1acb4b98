/*
 * Maps status enums to icon glyph strings for display. Each method returns one of two glyphs.
 * GetIconByColor and GetIconByPozNeg share one pair, while GetCegMukodikIconByColor uses a
 * different pair. Unknown values fall back to the same glyph as alap or pozitiv.
 */
using Melleno.Models.ApiModels;

namespace Melleno.Logic.Helpers
{
    public class IconHelper
    {
        public static string GetIconByColor(Coloring color)
        {
            switch (color)
            {
                // piros, sarga and szurke share the second glyph; alap, zold and default share the
                // first.
                case Coloring.alap:
                    return "\uFE6E";
                case Coloring.piros:
                    return "\uDB80\uDE63";
                case Coloring.sarga:
                    return "\uDB80\uDE63";
                case Coloring.szurke:
                    return "\uDB80\uDE63";
                case Coloring.zold:
                    return "\uFE6E";
                default:
                    return "\uFE6E";
            }
        }
        public static string GetCegMukodikIconByColor(Coloring color)
        {
            switch (color)
            {
                case Coloring.alap:
                    return "\uE905";
                case Coloring.piros:
                    return "\uE916";
                case Coloring.sarga:
                    return "\uE916";
                case Coloring.szurke:
                    return "\uE916";
                case Coloring.zold:
                    return "\uE905";
                default:
                    return "\uE905";
            }
        }
        public static string GetIconByPozNeg(Negativitas param)
        {
            switch (param)
            {
                // negativ and semleges share a glyph, the same one GetIconByColor returns for
                // piros.
                case Negativitas.negativ:
                    return "\uDB80\uDE63";
                case Negativitas.pozitiv:
                    return "\uFE6E";
                case Negativitas.semleges:
                    return "\uDB80\uDE63";
                default:
                    return "\uFE6E";
            }
        }
    }
}
