using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using DrawingImage = System.Drawing.Image;

namespace System.Drawing
{
    /// <summary>
    /// Represents image convert extensions.
    /// <para>
    /// This class cannont be inherited.
    /// </para>
    /// </summary>
    public static class Extendings
    {
        /// <summary>
        /// Converts <see cref="System.Drawing.Image"/> to <see cref="System.Windows.Media.Imaging.BitmapImage"/>.
        /// </summary>
        /// <param name="image">Image that will be converted.</param>
        /// <returns>
        /// New converted <see cref="System.Windows.Media.Imaging.BitmapImage"/>.
        /// </returns>        
        public static BitmapImage ConvertToBitmap(this DrawingImage image)
        {
            // Saves in the image's own format, so the encoding is kept unless the caller picks
            // another format.
            return ConvertToBitmap(image, image.RawFormat);
        }

        /// <summary>
        /// Converts <see cref="System.Drawing.Image"/> to <see cref="System.Windows.Media.Imaging.BitmapImage"/>.
        /// </summary>
        /// <param name="image">Image that will be converted.</param>
        /// <param name="format">
        /// An <see cref="System.Drawing.Imaging.ImageFormat"/> that specifies the target format of the image.
        /// </param>
        /// <returns>
        /// New converted <see cref="System.Windows.Media.Imaging.BitmapImage"/>.
        /// </returns>        
        public static BitmapImage ConvertToBitmap(this DrawingImage image, ImageFormat format)
        {
            BitmapImage result = new BitmapImage();

            // The stream can be disposed at the end of this block because OnLoad reads all the
            // data during EndInit.
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, format);
                stream.Position = 0;

                result.BeginInit();
                result.CacheOption = BitmapCacheOption.OnLoad;
                // No URI is set, so the image is decoded only from StreamSource.
                result.UriSource = null;
                result.StreamSource = stream;
                result.EndInit();
            }

            return result;
        }
    }
}
