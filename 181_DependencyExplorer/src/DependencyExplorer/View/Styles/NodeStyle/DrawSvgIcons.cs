/*
 * Places an SVG document at the left of a box, vertically centered, sets its size and its fill
 * opacity (half when dimmed), and renders it through the given Graphics with antialiasing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Svg;
using yWorks.Geometry;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Functions for drawing SVG icons
    /// </summary>
    internal static class DrawSvgIcons 
    {
        public static void DrawVerticallyCenteredImage(System.Drawing.Graphics gfx, RectD imageBox, SvgDocument svg, Size imageSize, bool isDimmed)
        {
            // These settings are written onto the passed document itself, so it keeps this
            // position, size and opacity after the call.
            svg.X = new SvgUnit(SvgUnitType.Pixel, (float) imageBox.X);
            // Centering uses imageSize.Width as the icon height. For a box at Y 50 with height 16
            // and a 16-unit icon, Y = 50 + 8 - 8 = 50.
            svg.Y = new SvgUnit(SvgUnitType.Pixel, (float) (imageBox.Y + (imageBox.Height / 2) - imageSize.Width / 2f));
            svg.Width = imageSize.Width;
            svg.Height = imageSize.Height;
            svg.FillOpacity = 1;
            if (isDimmed)
                svg.FillOpacity = 0.5f;

            var rend = SvgRenderer.FromGraphics(gfx);
            rend.SmoothingMode = SmoothingMode.AntiAlias;
            svg.Draw(rend);
        }
    }
}
