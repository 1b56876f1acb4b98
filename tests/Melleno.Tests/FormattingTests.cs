/*
 * Checks that the currency format from NumberFormatHelper groups thousands with spaces and prints
 * no currency symbol or decimals.
 */
using System.Globalization;
using Melleno.Logic.Helpers;
using Xunit;

namespace Melleno.Tests
{
    public class FormattingTests
    {
        [Fact]
        public void CurrencyFormatGroupsWithSpacesAndDropsSymbolAndDecimals()
        {
            // 1234567.8 has no decimal places in this format, so it rounds to 1234568 and is
            // grouped in threes from the right.
            Assert.Equal("1 234 568", 1234567.8.ToString("C", NumberFormatHelper.GetCurrencyFormat()));
            Assert.Equal("999", 999m.ToString("C", NumberFormatHelper.GetCurrencyFormat()));
        }
    }
}
