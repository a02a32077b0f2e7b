using System;
using System.Drawing;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// A colour as hue (degrees, 0 to 360), saturation and luminosity (0 to 1).
    /// </summary>
    public struct HslColor
    {
        public HslColor(double hue, double saturation, double luminosity)
            : this(hue, saturation, luminosity, 255)
        {
        }

        public HslColor(double hue, double saturation, double luminosity, byte alpha)
        {
            Hue = hue;
            Saturation = Math.Max(0, Math.Min(1, saturation));
            Luminosity = Math.Max(0, Math.Min(1, luminosity));
            Alpha = alpha;
        }

        public double Hue { get; }
        public double Saturation { get; }
        public double Luminosity { get; }
        public byte Alpha { get; }

        public static HslColor FromColor(Color color)
        {
            return FromRgba(color.R, color.G, color.B, color.A);
        }

        public static HslColor FromRgba(byte r, byte g, byte b, byte a)
        {
            double red = r / 255.0, green = g / 255.0, blue = b / 255.0;
            double max = Math.Max(red, Math.Max(green, blue));
            double min = Math.Min(red, Math.Min(green, blue));
            double l = (max + min) / 2;
            double h = 0, s = 0;
            double delta = max - min;
            if (delta > 0)
            {
                s = l > 0.5 ? delta / (2 - max - min) : delta / (max + min);
                if (max == red)
                    h = (green - blue) / delta + (green < blue ? 6 : 0);
                else if (max == green)
                    h = (blue - red) / delta + 2;
                else
                    h = (red - green) / delta + 4;
                h *= 60;
            }
            return new HslColor(h, s, l, a);
        }

        public Color ToColor()
        {
            double h = ((Hue % 360) + 360) % 360 / 360.0;
            if (Saturation <= 0)
            {
                int grey = ToByte(Luminosity);
                return Color.FromArgb(Alpha, grey, grey, grey);
            }
            double q = Luminosity < 0.5 ? Luminosity * (1 + Saturation) : Luminosity + Saturation - Luminosity * Saturation;
            double p = 2 * Luminosity - q;
            return Color.FromArgb(Alpha, ToByte(HueToRgb(p, q, h + 1 / 3.0)), ToByte(HueToRgb(p, q, h)), ToByte(HueToRgb(p, q, h - 1 / 3.0)));
        }

        private static double HueToRgb(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1 / 6.0) return p + (q - p) * 6 * t;
            if (t < 1 / 2.0) return q;
            if (t < 2 / 3.0) return p + (q - p) * (2 / 3.0 - t) * 6;
            return p;
        }

        private static int ToByte(double value)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
        }
    }
}
