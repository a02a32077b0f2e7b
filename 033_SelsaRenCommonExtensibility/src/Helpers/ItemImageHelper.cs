using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using SelsaRen.Common.Extensibility.Menu;
using Microsoft.VisualStudio.CommandBars;
using stdole;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Helper for working with images
    /// </summary>
    public static class ItemImageHelper
    {
        /// <summary>
        /// The same color is used for the Visual Studio path and, as a separate literal, for the
        /// other path.
        /// </summary>
        internal static readonly Color VS_MENUCOLOR = Color.FromArgb(236, 233, 216);


        /// <summary>
        /// Sets the picture of the given control button from a given image.
        /// </summary>
        /// <param name="wrapper">Current wrapper that the menu is used in</param>
        /// <param name="button">Menu item button that is getting the new image</param>
        /// <param name="image">New image that the button is getting</param>
        public static void SetControlPicture(Wrapper wrapper, CommandBarButton button, Image image)
        {
            //if IDE is visual studio than images should be set this way
            if (wrapper != null && wrapper.IDE == Enums.IDE.VS)
            {
                button.Style = MsoButtonStyle.msoButtonIconAndCaption;
                Bitmap picture = PrepareImage(image, VS_MENUCOLOR);
                // MakeTransparent with no argument uses the bottom-left pixel of the 16x16 result
                // as the transparent color.
                picture.MakeTransparent();
                button.Picture = CreatePictureDisp(picture);
            }
            else
            {
                button.Style = MsoButtonStyle.msoButtonIconAndCaption;
                Color transparent = Color.FromArgb(236, 233, 216);
                Bitmap picture = PrepareImageSSMS(image, transparent);
                picture.MakeTransparent(transparent);
                button.Picture = CreatePictureDisp(picture);
            }
        }

        /// <summary>
        /// Prepares image to be applied a given transparent color
        /// </summary>
        /// <param name="image">Image that needs to be set up</param>
        /// <param name="transparentColor">Transparent color that is needed</param>
        /// <returns>Prepared image</returns>
        private static Bitmap PrepareImage(Image image, Color transparentColor)
        {
            Bitmap bmp = new Bitmap(image);
            // Always 16x16. Larger images are cropped to the top-left, and smaller ones are padded
            // with the guessed background.
            Bitmap res = new Bitmap(16, 16, PixelFormat.Format32bppRgb);
            Color guessedTransparent = Color.FromArgb(255, GuessTransparentColor(bmp));

            for (int width = 0; width < res.Width; width++)
            {
                for (int height = 0; height < res.Height; height++)
                {
                    Color color = guessedTransparent;
                    if (width < bmp.Width && height < bmp.Height)
                    {
                        color = bmp.GetPixel(width, height);
                    }
                    // Alpha is forced to 255 so source alpha cannot make two colors compare
                    // unequal.
                    color = Color.FromArgb(255, color);
                    if (color != guessedTransparent)
                    {
                        res.SetPixel(width, height, color);
                    }
                    else
                    {
                        // An icon pixel that happens to equal the target transparent color gets
                        // its red moved by one, so it stays visible after transparency is applied.
                        if (transparentColor != guessedTransparent && color == transparentColor)
                        {
                            if (color.R > 0)
                            {
                                res.SetPixel(width, height, Color.FromArgb(color.R - 1, color.G, color.B));
                            }
                            else
                            {
                                res.SetPixel(width, height, Color.FromArgb(color.R + 1, color.G, color.B));
                            }
                        }
                        else
                        {
                            // Background pixels become the target transparent color.
                            res.SetPixel(width, height, transparentColor);
                        }
                    }
                }
            }
            return res;
        }


        /// <summary>
        /// Prepares image to be applied a given transparent color for the case of SQL servver management studio
        /// </summary>
        /// <param name="image">Image that needs to be set up</param>
        /// <param name="transparentColor">Transparent color that is needed</param>
        /// <returns>Prepared image</returns>
        private static Bitmap PrepareImageSSMS(Image image, Color transparentColor)
        {
            Bitmap bmp = new Bitmap(image);
            // ARGB here, unlike the 32bppRgb used for the Visual Studio path.
            Bitmap res = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            Color guessedTransparent = GuessTransparentColor(bmp);

            for (int width = 0; width < res.Width; width++)
            {
                for (int height = 0; height < res.Height; height++)
                {
                    Color color = guessedTransparent;
                    if (width < bmp.Width && height < bmp.Height)
                    {
                        color = bmp.GetPixel(width, height);
                    }
                    // Only exact matches with the guessed background are swapped. Pixels that
                    // merely look alike are kept.
                    var newColor = (color == guessedTransparent ? transparentColor : color);
                    res.SetPixel(width, height, newColor);
                }
            }
            return res;
        }

        /// <summary>
        /// Creates picture from a given object
        /// </summary>
        /// <param name="image">Image for the picture</param>
        /// <returns>Picture made from the image</returns>
        private static StdPicture CreatePictureDisp(Image image)
        {
            return (StdPicture)Utils.ImageConverter.GetIPictureDispFromImage(image);
        }

        /// <summary>
        ///  Gets the transparent color for the image
        /// </summary>
        /// <param name="bitmap">Bitmap where we need to find the transparent color</param>
        /// <returns>Transparent color</returns>
        private static Color GuessTransparentColor(Bitmap bitmap)
        {
            // The corners are compared in pairs and the first equal pair wins. If none match,
            // bottom-right is used.
            Color topLeft = bitmap.GetPixel(0, 0);
            Color topRight = bitmap.GetPixel(bitmap.Width - 1, 0);
            Color bottomLeft = bitmap.GetPixel(0, bitmap.Height - 1);
            Color bottomRight = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);

            if (topLeft == topRight)
            {
                return topLeft;
            }

            if (topRight == bottomLeft)
            {
                return topRight;
            }

            if (bottomLeft == bottomRight)
            {
                return bottomLeft;
            }

            return bottomRight;
        }

        /// <summary>
        /// Converts an image to a bitmap
        /// </summary>
        /// <param name="image">Image that the bitmap is made from</param>
        /// <returns>Bitmap made from image</returns>
        private static Bitmap ConvertImage(Image image)
        {
            //this convert the image to a bitmap with the standard form
            Bitmap bitmap = new Bitmap(image.Width, image.Height);
            using (Graphics gr = Graphics.FromImage(bitmap))
            {
                gr.FillRectangle(Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
                gr.DrawImageUnscaled(image, 0, 0);
            }

            return bitmap;
        }

    }
}
