namespace Melleno.Models.SharedPreferences
{
    /// <summary>
    /// The values of SharedPreferences.ProgramLanguage once a language is set.
    /// </summary>
    public static class ProgramLanguages
    {
        public const int HungarianLanguage = 1;
        public const int EnglishLanguage = 2;
        public const int GermanLanguage = 3;
    }
}
