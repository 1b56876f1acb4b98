namespace Melleno.Models.IconFontModels
{
    public static class MaterialDesignIcons
    {
        public const string Menu = "\uF35C";
        public const string ChevronRight = "\uF142";
        public const string ChevronLeft = "\uF141";
        /// <summary>
        /// This value is a literal character, not an escape, so the source file's encoding must be
        /// kept when editing or the value changes.
        /// </summary>
        public const string LocationExit = "￥";
        public const string CartOutline = "\uF111";
        public const string HomeOutline = "\uF6A0";
        public const string BellOutline = "\uF09C";
        public const string StarOutline = "\uF4D2";
        public const string Web = "\uF59F";
        public const string InformationOutline = "\uF2FD";
        public const string History = "\uF2DA";
        public const string Check = "\uF12C";
        public const string Key = "\uF306";
        public const string Close = "\uF156";
        public const string EmailOutline = "\uF1F0";
        public const string PhoneOutline = "﷌";
        public const string Magnify = "\uF349";
        public const string CircleMedium = "利";
        public const string Pencil = "\uF3EB";
        public const string CheckCircle = "\uF5E0";
        public const string CheckBold = "\uFE6E";
        public const string AlertOutline = "\uF02A";
        /// <summary>
        /// The \U000F0663 form encodes one code point beyond the Basic Multilingual Plane, so the
        /// resulting string has Length 2, not 1.
        /// </summary>
        public const string ExclamationThick = "\U000F0663";
        public const string ShieldStar = "\U000F0166";
        public const string Star = "\uF4CE";

        public const string DotsVertical = "\uF1D9";
        public const string ShareVariant = "\uF497";
        public const string MonitorDashboard = "暴";
        public const string SpiderWeb = "ﮦ";
        public const string CircleSlice6 = "甆";
        public const string FileClockOutline = "\uDB80\uDF0D";
        public const string FileSearchOutline = "ﱙ";
        public const string ScaleBalance = "\uF5D1";
        public const string FlashCircle = "\uF81F";
        public const string FileMultipleOutline = "\uDB80\uDC54";
        public const string PhoneLogOutline = "\uDB80\uDDC0";
        public const string Printer = "\uF42A";
        public const string Account = "\uF004";
        public const string MapMarker = "\uF34E";

        public const string HumanMaleMale = "艹";
        public const string PlusCircleOutline = "\uF419";
        public const string MinusCircleOutline = "\uF377";
        public const string Speedometer = "\uF4C5";
        public const string SpeedometerMedium = "ﾢ";
        public const string SpeedometerSlow = "ﾣ";
        public const string ChevronDown = "\uF140";
        public const string ChevronUp = "\uF143";
        public const string MenuDown = "\uF35D";
        public const string ContentCopy = "\uF18F";
        public const string Overscan = "\uDB80\uDC27";
    }
}
