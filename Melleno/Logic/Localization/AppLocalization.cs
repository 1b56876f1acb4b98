/*
 * Exposes resource strings as static properties and turns three efficiency values into display
 * lines. Each property re-reads AppResources every time it is read, so a change of resource
 * culture shows up on the next read instead of being fixed when the class is first used.
 * PriceQualityMessage fills one shared format string once for each indicator that has a value.
 */
using System.Collections.Generic;
using Melleno.Resx;

namespace Melleno.Logic.Localization
{
    /// <summary>
    /// The analysis texts, read from AppResources in the language the app shows.
    /// </summary>
    public static class AppLocalization
    {
        public static class TranslationStrings
        {
            /// <summary>
            /// Expression-bodied properties with no backing field: nothing is cached, and every
            /// read goes back to AppResources.
            /// </summary>
            public static string Year => AppResources.Year;
            public static string NegyzetkilometernetDistribution1 => AppResources.NegyzetkilometernetDistribution1;
            public static string NegyzetkilometernetDistribution2 => AppResources.NegyzetkilometernetDistribution2;
            public static string NegyzetkilometernetDistribution3 => AppResources.NegyzetkilometernetDistribution3;
            public static string NegyzetkilometernetDistribution4 => AppResources.NegyzetkilometernetDistribution4;
            public static string NegyzetkilometernetDistribution5a => AppResources.NegyzetkilometernetDistribution5a;
            public static string NegyzetkilometernetDistribution6 => AppResources.NegyzetkilometernetDistribution6;
            public static string NegyzetkilometernetDistribution7 => AppResources.NegyzetkilometernetDistribution7;
            public static string NegyzetkilometernetDistribution8 => AppResources.NegyzetkilometernetDistribution8;
            public static string NegyzetkilometernetDistribution9 => AppResources.NegyzetkilometernetDistribution9;
            public static string NegyzetkilometernetDistribution10 => AppResources.NegyzetkilometernetDistribution10;
            public static string BasicESGIndexTSZIAdviceBorders => AppResources.BasicESGIndexTSZIAdviceBorders;

            /// <summary>
            /// One line for each of the three relative efficiency indicators; -110 marks an
            /// indicator that has no value.
            /// </summary>
            public static List<string> PriceQualityMessage(double jm1, double jm2, double jm3)
            {
                var messages = new List<string>();
                // The array lets one loop handle all three indicators, and i + 1 gives each line
                // the indicator's own number.
                var values = new[] { jm1, jm2, jm3 };
                for (int i = 0; i < values.Length; i++)
                {
                    // Exact comparison: -110 or -110.0 is skipped, but -109.99 is shown as a real
                    // value.
                    if (values[i] != -110)
                    {
                        // Placeholder 0 takes the 1-based position and placeholder 1 the value.
                        // With jm1 = -110, jm2 = 0.5 and jm3 = 1.2 there are two lines, numbered 2
                        // and 3; the gap is kept, not renumbered.
                        messages.Add(string.Format(AppResources.PriceQualityMessage, i + 1, values[i]));
                    }
                }
                // If all three values are -110 the list is empty, never null.
                return messages;
            }
        }
    }
}
