using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Renders the icons from their SVG resources at the requested size, themed for the requested
    /// background, and keeps each one so that a skin change re-themes it in place. An icon whose
    /// SVG resource is missing is a blank bitmap of the requested size.
    /// </summary>
    public class IconManager
    {
        private static readonly Lazy<IconManager> s_instance = new Lazy<IconManager>(() => new IconManager());

        private readonly Dictionary<string, ThemedImage> m_images = new Dictionary<string, ThemedImage>();
        private readonly object m_lock = new object();

        public static IconManager Instance
        {
            get { return s_instance.Value; }
        }

        private IconManager()
        {
            IconTheming.UpdateThemeBackgroundColors();
            UserLookAndFeel.Default.StyleChanged += OnStyleChanged;
        }

        public Bitmap GetImage(Icons type, IconSize size, BackColorType backColor, Overlays overlay = Overlays.None,
            OverlayDock dock = OverlayDock.None, OverlaySize overlaySize = OverlaySize.Overlay100)
        {
            string key = string.Join("|", type, size, backColor, overlay, dock, overlaySize);
            lock (m_lock)
            {
                ThemedImage image;
                if (!m_images.TryGetValue(key, out image))
                {
                    image = CreateImage(type, size, backColor, overlay, dock, overlaySize);
                    m_images[key] = image;
                }
                return image.Image;
            }
        }

        public static int GetPixelSize(IconSize size)
        {
            switch (size)
            {
                case IconSize.Medium:
                    return 32;
                case IconSize.Large:
                case IconSize.Large48:
                    return 48;
                case IconSize.Large64:
                    return 64;
                case IconSize.Large128:
                    return 128;
                default:
                    return 16;
            }
        }

        private static ThemedImage CreateImage(Icons type, IconSize size, BackColorType backColor, Overlays overlay,
            OverlayDock dock, OverlaySize overlaySize)
        {
            int pixels = GetPixelSize(size);
            SvgBitmap svg = LoadSvg(type.SvgData());
            ThemedImage image = svg != null
                ? new ThemedImage(svg, pixels / svg.SvgImage.Width, backColor)
                : new ThemedImage(new Bitmap(pixels, pixels), backColor);

            if (overlay != Overlays.None && dock != OverlayDock.None)
            {
                SvgBitmap svgOverlay = LoadSvg(OverlaySvg(overlay));
                if (svgOverlay != null)
                {
                    image.ApplyOverlay(dock, svgOverlay, pixels / svgOverlay.SvgImage.Width / 2 * OverlayScale(overlaySize));
                }
            }
            return image;
        }

        private static string OverlaySvg(Overlays overlay)
        {
            object data = Properties.SvgImages.ResourceManager.GetObject("Overlay_" + overlay);
            byte[] bytes = data as byte[];
            return bytes == null ? null : Encoding.ASCII.GetString(bytes);
        }

        private static double OverlayScale(OverlaySize overlaySize)
        {
            switch (overlaySize)
            {
                case OverlaySize.Overlay025: return 0.25;
                case OverlaySize.Overlay050: return 0.5;
                case OverlaySize.Overlay075: return 0.75;
                case OverlaySize.Overlay125: return 1.25;
                case OverlaySize.Overlay150: return 1.5;
                case OverlaySize.Overlay175: return 1.75;
                case OverlaySize.Overlay200: return 2;
                default: return 1;
            }
        }

        private static SvgBitmap LoadSvg(string svgData)
        {
            if (string.IsNullOrEmpty(svgData))
            {
                return null;
            }
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(svgData)))
            {
                return SvgBitmap.FromStream(stream);
            }
        }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            IconTheming.UpdateThemeBackgroundColors();
            lock (m_lock)
            {
                foreach (ThemedImage image in m_images.Values)
                {
                    image.UpdateTheme();
                }
            }
        }
    }
}
