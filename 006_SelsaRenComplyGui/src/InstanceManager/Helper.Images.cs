using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace SelsaRen.Comply.Gui
{
    public static partial class Helper
    {
        /// <summary>
        /// A WinForms bitmap as an image WPF can show (through PNG).
        /// </summary>
        public static BitmapImage ConvertToBullshit(Bitmap bitmap)
        {
            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            var image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
