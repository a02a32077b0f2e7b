// Stand-in for DevExpress.Utils.Svg: SVG documents kept as text; rendering draws a blank bitmap of the document's size.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace DevExpress.Utils.Svg
{
    public enum SvgImageRenderingMode { Default, StretchAspectRatioCrop, HighQuality }

    public class SvgImage
    {
        public string Source { get; }
        public double Width { get; }
        public double Height { get; }

        public SvgImage(string source)
        {
            Source = source ?? string.Empty;
            Width = ReadSize("width");
            Height = ReadSize("height");
        }

        public static SvgImage FromStream(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return new SvgImage(reader.ReadToEnd());
        }

        private double ReadSize(string name)
        {
            Match m = Regex.Match(Source, "<svg[^>]*\\b" + name + "=\"([0-9.]+)", RegexOptions.IgnoreCase);
            double value;
            if (m.Success && double.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            Match vb = Regex.Match(Source, "viewBox=\"[-0-9.]+ [-0-9.]+ ([0-9.]+) ([0-9.]+)\"", RegexOptions.IgnoreCase);
            if (vb.Success && double.TryParse(vb.Groups[name == "width" ? 1 : 2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            return 16;
        }
    }

    public class SvgBitmap
    {
        public static SvgImageRenderingMode SvgImageRenderingMode { get; set; }

        public SvgImage SvgImage { get; }

        public SvgBitmap(SvgImage image) { SvgImage = image; }

        public static SvgBitmap FromStream(Stream stream) { return new SvgBitmap(SvgImage.FromStream(stream)); }

        public static SvgBitmap Create(SvgImage image) { return new SvgBitmap(image); }

        public Image Render(object palette, double scale)
        {
            int w = Math.Max(1, (int)Math.Round(SvgImage.Width * scale));
            int h = Math.Max(1, (int)Math.Round(SvgImage.Height * scale));
            return new Bitmap(w, h);
        }
    }
}
