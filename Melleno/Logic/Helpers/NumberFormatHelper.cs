/*
 * Builds a number format for currency output with no symbol, no decimals and spaces between digit
 * groups.
 */
using System.Globalization;

namespace Melleno.Logic.Helpers
{
    public class NumberFormatHelper
    {
        public static NumberFormatInfo GetCurrencyFormat()
        {
            // A fresh, writable en-US culture without user overrides, so changing it affects no
            // shared culture; 1234567 with "C" gives "1 234 567".
            NumberFormatInfo cleanNumberFormat = new CultureInfo("en-US", false).NumberFormat;
            cleanNumberFormat.CurrencyDecimalDigits = 0;
            cleanNumberFormat.CurrencySymbol = "";
            cleanNumberFormat.CurrencyGroupSeparator = " ";
            return cleanNumberFormat;
        }
    }
}
