/*
 * Holds string constants, one per icon, for use as text. Icon4 to Icon26 are the consecutive code
 * points U+E900 to U+E916, each a single UTF-16 char, so each step to the next icon adds one.
 */
namespace Melleno.Models.IconFontModels
{
    public static class GalralorIconsModel
    {
        public const string Icon1 = "\uFFFD";
        public const string Icon2 = "\u0001";
        public const string Icon3 = " ";
        /// <summary>
        /// Private Use Area code points have no standard meaning, so each one displays as intended
        /// only with the font that defines it.
        /// </summary>
        public const string Icon4 = "\uE900";
        public const string Icon5 = "\uE901";
        public const string Icon6 = "\uE902";
        public const string Icon7 = "\uE903";
        public const string Icon8 = "\uE904";
        public const string Icon9 = "\uE905";
        public const string Icon10 = "\uE906";
        public const string Icon11 = "\uE907";
        public const string Icon12 = "\uE908";
        public const string Icon13 = "\uE909";
        public const string Icon14 = "\uE90A";
        public const string Icon15 = "\uE90B";
        public const string Icon16 = "\uE90C";
        public const string Icon17 = "\uE90D";
        public const string Icon18 = "\uE90E";
        public const string Icon19 = "\uE90F";
        public const string Icon20 = "\uE910";
        public const string Icon21 = "\uE911";
        public const string Icon22 = "\uE912";
        public const string Icon23 = "\uE913";
        public const string Icon24 = "\uE914";
        public const string Icon25 = "\uE915";
        public const string Icon26 = "\uE916";
    }
}
