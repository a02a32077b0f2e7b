/*
 * Converts a System.Drawing image into a COM IPictureDisp by deriving from AxHost, whose protected
 * static GetIPictureDispFromPicture helper is reachable only from a subclass.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Search.Ssms
{
    internal class ImageConverter : AxHost
    {
        internal ImageConverter()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
            // This constructor intentionally does nothing.
        }

        public static stdole.IPictureDisp GetIPictureDispFromImage(Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
