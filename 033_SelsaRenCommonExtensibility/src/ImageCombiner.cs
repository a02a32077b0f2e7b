/*
 * Draws one image over another on a new bitmap the size of the base image, placing the overlay at
 * a point, into a rectangle, or at a dock position. The dock overload works out a point and calls
 * the point overload, and the overload without a position uses the top-left corner. The caller
 * owns the returned bitmap.
 */
using System.Drawing;
using SelsaRen.Common.Util;

namespace SelsaRen.Common.Extensibility
{
    public static class ImageCombiner
    {
        public static Image Combine(Image imageBase, Image imageHover, Rectangle imageHoverDestRect)
        {
            // Parts of the overlay that fall outside the base size are clipped, because the canvas
            // is never enlarged.
            Image image = new Bitmap(imageBase.Width, imageBase.Height);

            using (Graphics g = Graphics.FromImage(image))
            {
                g.DrawImage(imageBase, new Point(0, 0));
                // The overlay is scaled to fill imageHoverDestRect instead of being drawn at its
                // own size.
                g.DrawImage(imageHover, imageHoverDestRect);
                // Returning inside the using block still disposes the Graphics, while the bitmap
                // stays alive for the caller.
                return image;
            }
        }

        public static Image Combine(Image imageBase, Image imageHover, Point imageHoverStartPoint)
        {
            Image image = new Bitmap(imageBase.Width, imageBase.Height);

            using (Graphics g = Graphics.FromImage(image))
            {
                g.DrawImage(imageBase, new Point(0, 0));
                g.DrawImage(imageHover, new Point(imageHoverStartPoint.X, imageHoverStartPoint.Y));
                return image;
            }
        }

        public static Image Combine(Image imageBase, Image imageHover)
        {
            return Combine(imageBase, imageHover, new Point(0, 0));
        }

        public static Image Combine(Image imageBase, Image imageHover, ImageDock imageHoverDock)
        {
            // Offsets use integer division and go negative when the overlay is larger than the
            // base. Example: base 33x32 and overlay 16x16 give Center ((33-16)/2, (32-16)/2) = (8,
            // 8) and DownRight (17, 16).
            if (imageHoverDock == ImageDock.Center)
            {
                Point p = new Point((imageBase.Width - imageHover.Width) / 2, (imageBase.Height - imageHover.Height) / 2);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.Up)
            {
                Point p = new Point((imageBase.Width - imageHover.Width) / 2, 0);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.Down)
            {
                Point p = new Point((imageBase.Width - imageHover.Width) / 2, imageBase.Height - imageHover.Height);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.Left)
            {
                Point p = new Point(0, (imageBase.Height - imageHover.Height) / 2);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.Right)
            {
                Point p = new Point(imageBase.Width - imageHover.Width, (imageBase.Height - imageHover.Height) / 2);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.UpLeft)
            {
                Point p = new Point(0, 0);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.UpRight)
            {
                Point p = new Point(imageBase.Width - imageHover.Width, 0);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.DownLeft)
            {
                Point p = new Point(0, imageBase.Height - imageHover.Height);
                return Combine(imageBase, imageHover, p);
            }

            if (imageHoverDock == ImageDock.DownRight)
            {
                Point p = new Point(imageBase.Width - imageHover.Width, imageBase.Height - imageHover.Height);
                return Combine(imageBase, imageHover, p);
            }
            else
            {
                return Combine(imageBase, imageHover, new Point(0, 0));
            }
        }
    }
}
