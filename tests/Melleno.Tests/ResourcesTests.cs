/*
 * Checks that each listed culture's own resource set has a non-empty text for every invariant key,
 * and that the Hungarian entry reads as expected there.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using Melleno.Resx;
using Xunit;

namespace Melleno.Tests
{
    public class ResourcesTests
    {
        [Theory]
        [InlineData("hu", "Magyar")]
        [InlineData("de", "Ungarn")]
        public void EveryKeyHasATextInTheLanguageAndHungarianNamesIt(string language, string hungarian)
        {
            var culture = new CultureInfo(language);
            var keys = AppResources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false)
                .Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();
            // Passing false for tryParents keeps lookups inside this culture's set, so invariant
            // fallbacks cannot hide a missing translation.
            var own = AppResources.ResourceManager.GetResourceSet(culture, true, false);

            Assert.DoesNotContain(keys, k => string.IsNullOrEmpty(own.GetString(k)));

            AppResources.Culture = culture;
            try
            {
                Assert.Equal(hungarian, AppResources.Hungarian);
            }
            finally
            {
                // Culture is static shared state, so it is reset even when the assertion fails.
                AppResources.Culture = null;
            }
        }
    }
}
