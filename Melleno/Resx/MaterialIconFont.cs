namespace Melleno.Resx
{
    /// <summary>
    /// Glyphs of the icon font behind MaterialFontFamily, used in XAML through x:Static.
    /// </summary>
    public static class MaterialIconFont
    {
        public const string InfoOutline = "\uF2FD";
    }
}
