/*
 * Holds an icon in two forms: an untouched copy of the input and a separately allocated themed
 * bitmap of the same size and pixel format. Initialize creates both and themes once. UpdateTheme
 * re-runs IconTheming from the copy into Image. Overlays are drawn onto the copy and then
 * re-themed, so they are recolored along with the icon.
 */
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

namespace SelsaRen.Common.UI
{
    public class ThemedImage
    {
        private BackColorType m_backColor = BackColorType.Control;

        /// <summary>
        /// Stays null when the SVG constructor receives null; UpdateTheme then returns early and
        /// Image stays null.
        /// </summary>
        private Bitmap m_originalImage = null;
        public Bitmap Image { get; private set; }

        public ThemedImage(Bitmap image, BackColorType backColor)
        {
            m_backColor = backColor;
            Initialize(image);
        }

        public ThemedImage(SvgBitmap svgBitmap, double scale, BackColorType backColor)
        {
            m_backColor = backColor;
            if (svgBitmap == null)
            {
                return;
            }

            // Sets a static rendering mode that applies to every SvgBitmap render, not only this
            // one.
            SvgBitmap.SvgImageRenderingMode= DevExpress.Utils.Svg.SvgImageRenderingMode.StretchAspectRatioCrop;
                Bitmap bitmap = svgBitmap.Render(null, scale) as Bitmap;
                Initialize(bitmap);
        }

        public void UpdateTheme()
        {
            if (m_originalImage == null)
            {
                return;
            }

            IconTheming.ThemedBitmapTo(m_originalImage, Image, m_backColor);
        }

        internal void ApplyOverlay(OverlayDock dock, SvgBitmap svgOverlay, double scale)
        {
            if (dock == OverlayDock.None)
            {
                return;
            }

            SvgBitmap.SvgImageRenderingMode = DevExpress.Utils.Svg.SvgImageRenderingMode.Default;
            // Overlays render in Default mode, unlike the base icon.
            Bitmap overlay = svgOverlay.Render(null, scale) as Bitmap;
            ApplyOverlay(dock, overlay);
            UpdateTheme();
        }

        internal void ApplyOverlay(OverlayDock dock, Bitmap overlay)
        {
            if (dock == OverlayDock.None)
            {
                return;
            }

            // Drawing onto the original rather than onto Image lets the next UpdateTheme recolor
            // the overlay with the icon; this overload does not re-theme by itself.
            using (Graphics graphics = Graphics.FromImage(m_originalImage))
            {
                graphics.DrawImage(overlay, GetOverlayTopLeft(dock, overlay));
            }
        }

        /// <summary>
        /// For a 32x32 icon and a 16x16 overlay, maxLeft and maxTop are 16 and their halves are 8.
        /// BottomRight then gives (16, 16) and Center gives (8, 8), and an unknown dock falls back
        /// to the top-left corner.
        /// </summary>
        private Point GetOverlayTopLeft(OverlayDock dock, Bitmap overlay)
        {
            int maxLeft = m_originalImage.Width - overlay.Width;
            int maxX = maxLeft / 2;
            int maxTop = m_originalImage.Height - overlay.Height;
            int maxY = maxTop / 2;
            switch (dock)
            {
                case OverlayDock.TopLeft:
                    return new Point(0, 0);
                case OverlayDock.Top:
                    return new Point(maxX, 0);
                case OverlayDock.TopRight:
                    return new Point(maxLeft, 0);
                case OverlayDock.Left:
                    return new Point(0, maxY);
                case OverlayDock.Center:
                    return new Point(maxX, maxY);
                case OverlayDock.Right:
                    return new Point(maxLeft, maxY);
                case OverlayDock.BottomLeft:
                    return new Point(0, maxTop);
                case OverlayDock.Bottom:
                    return new Point(maxX, maxTop);
                case OverlayDock.BottomRight:
                    return new Point(maxLeft, maxTop);
                default:
                    return new Point(0, 0);
            }
        }

        private void Initialize(Bitmap image)
        {
            // Working on a new copy keeps later overlay drawing off the caller's bitmap.
            m_originalImage = new Bitmap(image);
            Image = new Bitmap(image.Width, image.Height, image.PixelFormat);
            UpdateTheme();
        }
    }
}
