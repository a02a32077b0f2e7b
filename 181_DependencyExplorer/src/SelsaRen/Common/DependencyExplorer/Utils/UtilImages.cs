/*
 * Scales an image into a new bitmap of exactly the requested width and height, using high-quality
 * bicubic settings and keeping the source DPI. The aspect ratio is not kept, so scaling 200×100
 * into 50×50 shrinks the width four times but the height only twice.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.Model;
using Image = System.Drawing.Image;
using MemoryStream = System.IO.MemoryStream;

namespace SelsaRen.Common.DependencyExplorer.Utils
{
    class UtilImages
    {
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes each pixel, alpha included, instead of blending it onto the
                // empty bitmap.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // Mirroring the source past its edges stops bicubic sampling at the borders
                    // from pulling in transparent pixels.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
    }
}
