using System.Drawing;
using System.Windows.Forms;
using stdole;

namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// Converts an image to an IPicture object.
    /// </summary>
    class ImageConverter : AxHost
    {
        /// <summary>
        /// The base constructor receives a class id, because AxHost requires one. The instance
        /// itself is never used for hosting; it exists to reach the protected static converter.
        /// </summary>
        internal ImageConverter()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
        }

        /// <summary>
        /// Static method that acts as the public interface.
        /// </summary>
        /// <param name="image">Accepts an System.Drawing.Image object as a parameter</param>
        /// <returns>Returns an IPictureDisp object.</returns>
        public static IPictureDisp GetIPictureDispFromImage(Image image)
        {
            // AxHost.GetIPictureDispFromPicture is protected, so deriving from AxHost is what
            // makes it reachable here.
            return (IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
