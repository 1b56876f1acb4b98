using System.Reflection;
using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// One tutorial slide. The first slide shows its text as a welcome heading (first line) and
    /// body (the rest); the last slide is the one whose icon is an embedded image (".png"), shown
    /// as a tappable image; the others show one or two icon-font glyphs above the text.
    /// </summary>
    public class TutorialViewModel
    {
        public string TutorialText { get; set; }
        public string Icon { get; set; }
        public string Icon2 { get; set; }
        public bool IsFirstSlide { get; set; }
        public string WelcomeText1 { get; set; }
        public string WelcomeText2 { get; set; }

        public TutorialViewModel(string text, string icon, bool isFirst, string icon2)
        {
            Icon = icon;
            Icon2 = icon2;
            IsFirstSlide = isFirst;
            if (isFirst)
            {
                var lineBreak = text.IndexOf('\n');
                WelcomeText1 = lineBreak < 0 ? text : text.Substring(0, lineBreak).TrimEnd('\r');
                WelcomeText2 = lineBreak < 0 ? "" : text.Substring(lineBreak + 1);
                TutorialText = "";
            }
            else
            {
                TutorialText = text;
            }
        }

        public bool IsLastSlide
        {
            get { return Icon.EndsWith(".png"); }
        }

        public bool IsNotFirstAndLastSlide
        {
            get { return !IsFirstSlide && !IsLastSlide; }
        }

        public bool Icon2IsVisible
        {
            get { return !string.IsNullOrEmpty(Icon2); }
        }

        public ImageSource IconImage
        {
            get { return IsLastSlide ? ImageSource.FromResource(Icon, typeof(App).GetTypeInfo().Assembly) : null; }
        }
    }
}
