/*
 * Derives from AxHost only to reach its protected static GetIPictureDispFromPicture, which turns a
 * System.Drawing image into an OLE IPictureDisp.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility.Utils
{
    internal class ImageConverter : System.Windows.Forms.AxHost
    {
        internal ImageConverter() : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
        }

        public static stdole.IPictureDisp GetIPictureDispFromImage(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
