/*
 * Maps the API's coloring and negativity enums to colors, most of them looked up by key in the
 * application's resource dictionary. The four methods are independent switches with a default
 * case, so an unlisted value still yields a color.
 */
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class ColoringHelper
    {
        /// <summary>
        /// Both alap and szurke, like any other value, give GrayColor. Only piros, sarga and zold
        /// map to RedColor, YellowColor and GreenColor.
        /// </summary>
        public static Color GetColor(Coloring color)
        {
            switch (color)
            {
                case Coloring.alap:
                    return (Color)Application.Current.Resources["GrayColor"];
                case Coloring.piros:
                    return (Color)Application.Current.Resources["RedColor"];
                case Coloring.sarga:
                    return (Color)Application.Current.Resources["YellowColor"];
                case Coloring.szurke:
                    return (Color)Application.Current.Resources["GrayColor"];
                case Coloring.zold:
                    return (Color)Application.Current.Resources["GreenColor"];
                default:
                    return (Color)Application.Current.Resources["GrayColor"];
            }
        }

        /// <summary>
        /// negativ gives RedColor, pozitiv gives GreenColor, and semleges or any other value gives
        /// LightGrayColor.
        /// </summary>
        public static Color GetColorByPozNeg(Negativitas param)
        {
            switch (param)
            {
                case Negativitas.negativ:
                    return (Color)Application.Current.Resources["RedColor"];
                case Negativitas.pozitiv:
                    return (Color)Application.Current.Resources["GreenColor"];
                case Negativitas.semleges:
                    return (Color)Application.Current.Resources["LightGrayColor"];
                default:
                    return (Color)Application.Current.Resources["LightGrayColor"];
            }
        }
        /// <summary>
        /// Returns white for negativ and pozitiv, and LightGrayColor otherwise, which matches what
        /// GetColorByPozNeg returns for semleges.
        /// </summary>
        public static Color GetIconTextColorByPozNeg(Negativitas param)
        {
            switch (param)
            {
                case Negativitas.negativ:
                    return Color.White;
                case Negativitas.pozitiv:
                    return Color.White;
                case Negativitas.semleges:
                    return (Color)Application.Current.Resources["LightGrayColor"];
                default:
                    return (Color)Application.Current.Resources["LightGrayColor"];
            }
        }
        /// <summary>
        /// Works like GetColorByPozNeg, but the semleges and default cases return HeadingTextColor
        /// instead of LightGrayColor.
        /// </summary>
        public static Color GetTextColorByPozNeg(Negativitas param)
        {
            switch (param)
            {
                case Negativitas.negativ:
                    return (Color)Application.Current.Resources["RedColor"];
                case Negativitas.pozitiv:
                    return (Color)Application.Current.Resources["GreenColor"];
                case Negativitas.semleges:
                    return (Color)Application.Current.Resources["HeadingTextColor"];
                default:
                    return (Color)Application.Current.Resources["HeadingTextColor"];
            }

        }
    }
}
