/*
 * Recolors icons to suit the current DevExpress skin by moving each color in HSL space toward a
 * background color for each UI area. UpdateThemeBackgroundColors fills a static table of
 * background HSL values per BackColorType from the active skin. The BackColorType-based paths read
 * that table, so it must be filled first, and it only reflects the skin at the time of the last
 * call. Bitmaps are processed as raw 32-bit pixel bytes, and SVG text is rewritten by replacing
 * each fill: value. All recoloring goes through ColorizePixel, which blends hue and saturation and
 * remaps luminosity through TransformLuminosity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using DevExpress.LookAndFeel;
using DevExpress.Skins;

namespace SelsaRen.Common.UI
{
    public class IconTheming
    {
        /// <summary>
        /// Any entry missing here makes the BackColorType overloads throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<BackColorType, HslColor> s_backgroundHsls =
            new Dictionary<BackColorType, HslColor>();

        private const string FILL = @"fill:";
        private static char[] TERMINATORS = new char[] { '"', ';', '}' };
        private const char QUOTE = '"';
        private const char SEMICOLON = ';';
        private const char PARATHENSIS = '}';
        /// <summary>
        /// Reference luminosity; TransformLuminosity maps this value exactly onto the background
        /// luminosity.
        /// </summary>
        private const double FULL_LUMINOSITY = 0.964705882352941;

        /// <summary>
        /// Locks both bitmaps as 32-bit ARGB and copies their bytes into arrays. It recolors the
        /// source pixels into the destination array and writes only the destination back. Any
        /// exception is caught and ignored.
        /// </summary>
        public static void ThemedBitmapTo(Bitmap source, Bitmap destination, BackColorType backColor)
        {
            if (source == null)
            {
                return;
            }

            try
            {
                Rectangle rect = new Rectangle(0, 0, destination.Width, destination.Height);
                BitmapData sourceData = source.LockBits(rect, ImageLockMode.ReadWrite,
                    PixelFormat.Format32bppArgb);
                BitmapData destinationData = destination.LockBits(rect, ImageLockMode.ReadWrite,
                    PixelFormat.Format32bppArgb);
                var pixelCount = Math.Abs(destinationData.Stride) * destinationData.Height;
                // The byte count must equal four bytes per pixel with no row padding, so the flat
                // arrays can be walked four bytes at a time. Math.Abs covers bottom-up bitmaps,
                // whose stride is negative.
                if (pixelCount != destinationData.Width * destinationData.Height * 4)
                {
                    throw new ArgumentException("Incorrect input format");
                }

                var destinationPixels = new byte[pixelCount];
                var sourcePixels = new byte[pixelCount];
                Marshal.Copy(destinationData.Scan0, destinationPixels, 0, pixelCount);
                Marshal.Copy(sourceData.Scan0, sourcePixels, 0, pixelCount);

                ColorizePixelArray(backColor, pixelCount, destinationPixels, sourcePixels);

                Marshal.Copy(destinationPixels, 0, destinationData.Scan0, pixelCount);
                destination.UnlockBits(destinationData);
                source.UnlockBits(sourceData);
            }
            catch
            {
            }
        }

        public static Color TransformColor(Color inputColor, Color backColor)
        {
            var backgroundHsl = SelsaRen.Common.UI.HslColor.FromColor(backColor);
            return TransformColor(inputColor, backgroundHsl);
        }

        public static Color TransformColor(Color inputColor, HslColor backgroundHsl)
        {
            HslColor intputHsl = HslColor.FromColor(inputColor);
            byte r = 0, g = 0, b = 0;
            ColorizePixel(intputHsl, backgroundHsl, ref r, ref g, ref b);
            return Color.FromArgb(inputColor.A, r, g, b);
        }

        public static string TransformSvgColors(Icons iconType, BackColorType backColor)
        {
            var backgroundHsl = s_backgroundHsls[backColor];
            return TransformSvgColors(iconType, backgroundHsl);
        }

        public static string TransformSvgColors(Icons iconType, Color backgroundColor)
        {
            var backgroundHsl = HslColor.FromColor(backgroundColor);
            return TransformSvgColors(iconType, backgroundHsl);
        }

        /// <summary>
        /// Copies the SVG text piece by piece. For each fill: found after position 0, it reads the
        /// color up to the next quote, semicolon or closing brace, converts it and writes the
        /// terminator back. For example, fill:#FF0000;stroke becomes fill: plus the converted color
        /// plus ;stroke, while fill:none is kept as it is.
        /// </summary>
        public static string TransformSvgColors(Icons iconType, HslColor backgroundHsl)
        {
            string svgData = iconType.SvgData();
            int lastIndex = 0;
            int currentIndex = 0;
            var transformedSvgData = new StringBuilder();
            do
            {
                currentIndex = svgData.IndexOf(FILL, lastIndex);
                if (currentIndex > 0)
                {
                    transformedSvgData.Append(svgData.Substring(lastIndex, currentIndex - lastIndex));
                    transformedSvgData.Append(FILL);
                    currentIndex += FILL.Length;
                    lastIndex = svgData.IndexOfAny(TERMINATORS, currentIndex);
                    var fill = svgData.Substring(currentIndex, lastIndex - currentIndex);
                    var transformedFill = fill;
                    if (fill != "none")
                    {
                        // The color is parsed and written back with ColorTranslator, so any HTML
                        // color form it accepts can appear here.
                        transformedFill = ColorTranslator.ToHtml(TransformColor(ColorTranslator.FromHtml(fill), backgroundHsl));
                    }
                    transformedSvgData.Append(transformedFill);
                    transformedSvgData.Append(svgData[lastIndex]);
                    ++lastIndex;
                }
                else
                {
                    // No further fill: remains, so the rest of the text is copied and the loop
                    // ends.
                    transformedSvgData.Append(svgData.Substring(lastIndex));
                }

            } while (currentIndex > 0);

            return transformedSvgData.ToString();

        }

        /// <summary>
        /// Control and Grid come from the skin's translation of the system Control and Window
        /// colors. The other five entries are hard-coded per skin name, and some of them reuse
        /// Control or Grid, so those two must be set before the switch.
        /// </summary>
        public static void UpdateThemeBackgroundColors()
        {
            var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            s_backgroundHsls[BackColorType.Control] = HslColor.FromColor(skin.TranslateColor(SystemColors.Control));
            s_backgroundHsls[BackColorType.Grid] = HslColor.FromColor(skin.TranslateColor(SystemColors.Window));
            switch (skin.Name)
            {
                case "Visual Studio 2013 Blue":
                    s_backgroundHsls[BackColorType.Button] = HslColor.FromColor(Color.FromArgb(207, 214, 229));
                    s_backgroundHsls[BackColorType.Ribbon] = s_backgroundHsls[BackColorType.Button];
                    s_backgroundHsls[BackColorType.Status] = HslColor.FromColor(Color.FromArgb(41, 57, 85));
                    s_backgroundHsls[BackColorType.Menu] = HslColor.FromColor(Color.FromArgb(242, 244, 254));
                    s_backgroundHsls[BackColorType.RibbonMenu] = HslColor.FromColor(Color.FromArgb(234, 240, 255));
                    s_backgroundHsls[BackColorType.Inverted] = HslColor.FromColor(Color.FromArgb(66, 66, 66));
                    break;
                case "Visual Studio 2013 Dark":
                    s_backgroundHsls[BackColorType.Button] = s_backgroundHsls[BackColorType.Grid];
                    s_backgroundHsls[BackColorType.Ribbon] = s_backgroundHsls[BackColorType.Control];
                    s_backgroundHsls[BackColorType.Status] = HslColor.FromColor(Color.FromArgb(0, 122, 204));
                    s_backgroundHsls[BackColorType.Menu] = HslColor.FromColor(Color.FromArgb(27, 27, 28));
                    s_backgroundHsls[BackColorType.RibbonMenu] = s_backgroundHsls[BackColorType.Menu];
                    s_backgroundHsls[BackColorType.Inverted] = HslColor.FromColor(Color.FromArgb(248, 248, 255));
                    break;
                default:
                    s_backgroundHsls[BackColorType.Button] = s_backgroundHsls[BackColorType.Control];
                    s_backgroundHsls[BackColorType.Ribbon] = s_backgroundHsls[BackColorType.Control];
                    s_backgroundHsls[BackColorType.Status] = HslColor.FromColor(Color.FromArgb(0, 122, 204));
                    s_backgroundHsls[BackColorType.Menu] = HslColor.FromColor(Color.FromArgb(246, 246, 246));
                    s_backgroundHsls[BackColorType.RibbonMenu] = s_backgroundHsls[BackColorType.Menu];
                    s_backgroundHsls[BackColorType.Inverted] = HslColor.FromColor(Color.FromArgb(66, 66, 66));
                    break;
            }
        }

        private static void ColorizePixel(HslColor hslColor, BackColorType backColor, ref byte r, ref byte g, ref byte b)
        {
            var backgroundHsl = s_backgroundHsls[backColor];
            ColorizePixel(hslColor, backgroundHsl, ref r, ref g, ref b);
        }

        #region ColorizePixel

        /// <summary>
        /// Blends each pixel toward the background with weights that fade as saturation grows. With
        /// s = 0 and l at the reference luminosity both weights are 1, so the pixel takes the
        /// background's hue and saturation. With s of 0.25 or more both weights are 0, so the pixel
        /// keeps its own hue and saturation. Luminosity is replaced in every case.
        /// </summary>
        private static void ColorizePixel(HslColor hslColor, HslColor backgroundHsl, ref byte r, ref byte g, ref byte b)
        {
            double h = hslColor.Hue;
            double s = hslColor.Saturation;
            double l = hslColor.Luminosity;
            double luminosityNormalized = Math.Abs(FULL_LUMINOSITY - l);
            // Weight for the background saturation: above zero only when s < 0.25 and l lies
            // within 0.25 of the reference luminosity.
            double luminosityDeviationFade = Math.Max(0.0, 1 - s * 4) * Math.Max(0, 1 - luminosityNormalized * 4);
            // Weight for the background hue, falling from 1 at s = 0 to 0 at s = 0.25.
            double saturationNormalized = Math.Max(0, 1 - s * 4);
            l = TransformLuminosity(h, s, l, backgroundHsl.Luminosity);

            double resultHue = h * (1 - saturationNormalized) + backgroundHsl.Hue * saturationNormalized;
            double resultSaturation = s * (1 - luminosityDeviationFade) +
                                      backgroundHsl.Saturation * luminosityDeviationFade;

            var result = new HslColor(resultHue, resultSaturation, l);
            Color resultColor = result.ToColor();
            r = resultColor.R;

            g = resultColor.G;
            b = resultColor.B;
        }

        /// <summary>
        /// Walks the arrays in 4-byte steps in the B, G, R, A memory order of 32bpp ARGB. Alpha is
        /// copied from the source and pure black pixels stay black. Every other pixel is recolored,
        /// with full alpha passed to the HSL conversion.
        /// </summary>
        private static void ColorizePixelArray(BackColorType backColor, int pixelCount, byte[] destinationPixels,
            byte[] sourcePixels)
        {
            if (destinationPixels == null)
            {
                return;
            }

            for (int i = 0; i + 4 <= pixelCount; i += 4)
            {
                destinationPixels[i + 3] = sourcePixels[i + 3];

                if (sourcePixels[i + 2] == 0 && sourcePixels[i + 1] == 0 && sourcePixels[i] == 0)
                {
                    destinationPixels[i + 2] = destinationPixels[i + 1] = destinationPixels[i] = (byte)0;
                    continue;
                }
                else
                {
                    ColorizePixel(HslColor.FromRgba(sourcePixels[i + 2], sourcePixels[i + 1], sourcePixels[i], 255),
                        backColor,
                        ref destinationPixels[i + 2], ref destinationPixels[i + 1], ref destinationPixels[i]);
                }
            }
        }

        /// <summary>
        /// Maps a luminosity so that the reference value lands on the background luminosity. On
        /// light backgrounds (0.5 or more), darker values scale down proportionally: l = 0.5 on
        /// background 0.8 gives 0.5 * 0.8 / FULL_LUMINOSITY ≈ 0.415, and values above the reference
        /// rise linearly to 1. On dark backgrounds the scale inverts: 1 maps to 0, and 0 maps to 1.
        /// </summary>
        private static double TransformLuminosity(double hue, double saturation, double luminosity,
            double backgroundLuminosity)
        {
            if (backgroundLuminosity >= 0.5)
            {
                if (luminosity < FULL_LUMINOSITY)
                {
                    return luminosity * backgroundLuminosity / FULL_LUMINOSITY;
                }

                return (1 - backgroundLuminosity) * (luminosity - 1) / (1 - FULL_LUMINOSITY) + 1;
            }

            if (luminosity >= FULL_LUMINOSITY)
            {
                return backgroundLuminosity * (luminosity - 1) / (FULL_LUMINOSITY - 1);
            }

            //Calculate yellow transition
            double dictatedColor;

            // dictatedColor is 1 below saturation 0.2, falls linearly to 0 at 0.3, and is 0 above
            // that; saturation 0.25 gives 0.5.
            if (saturation < 0.2)
            {
                dictatedColor = 1;
            }
            else
            {
                dictatedColor = saturation <= 0.3 ? 1 - (saturation - 0.2) / 0.1 : 0;
            }

            // yellowTransition is 0 only for saturation above 0.3 with hue exactly 37, and it
            // reaches 1 at 20 or more away from 37 or at low saturation. It blends lMax between a
            // limit stretched from the background and a fixed 0.66.
            double yellowTransition = Math.Max(Math.Min((Math.Abs(hue - 37) / 20), 1), dictatedColor);

            // Example: background 0.2 with yellowTransition 1 gives (0.2 - 1) * 0.66 /
            // FULL_LUMINOSITY + 1 ≈ 0.453, and with yellowTransition 0, lMax is 0.66.
            double lMax = ((backgroundLuminosity - 1) * .66 / FULL_LUMINOSITY + 1) * yellowTransition +
                          .66 * (1 - yellowTransition);

            // Values below 0.66 run linearly from 1 at l = 0 down to lMax at l = 0.66, so black
            // becomes white on dark backgrounds.
            if (luminosity < .66)
            {
                double stretchedLuminosity = luminosity / .66;
                return (lMax - 1) * stretchedLuminosity + 1;
            }

            double adjustedLuminosity = luminosity - FULL_LUMINOSITY;

            // Between 0.66 and the reference, the result runs linearly from lMax to the background
            // luminosity.
            return (lMax - backgroundLuminosity) / (.66 - FULL_LUMINOSITY) * adjustedLuminosity + backgroundLuminosity;
        }

        #endregion // ColorizePixel
    }
}
