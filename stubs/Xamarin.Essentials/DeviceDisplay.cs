// Stand-in for Xamarin.Essentials.DeviceDisplay, DisplayInfo, DisplayOrientation and
// DisplayInfoChangedEventArgs: the device's display, a phone held upright that never turns.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.625, DisplayOrientation.Portrait);

#pragma warning disable 67
        /// <summary>
        /// Never raised here, whereas the real event fires when the display's size, density or
        /// orientation changes.
        /// </summary>
        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
#pragma warning restore 67
    }

    public readonly struct DisplayInfo
    {
        internal DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }

        public DisplayOrientation Orientation { get; }
    }

    public enum DisplayOrientation
    {
        Portrait,
        Landscape
    }

    public class DisplayInfoChangedEventArgs : EventArgs
    {
        public DisplayInfo DisplayInfo { get; }
    }
}
