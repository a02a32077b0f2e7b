/*
 * Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture, turning a
 * System.Drawing image into a COM IPictureDisp.
 */
using System.Drawing;
using stdole;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    class ImageConverter : AxHost
    {
        internal ImageConverter()
            : base("52D64AAC-29C1-CAC8-BB3A-115F0D3D77CB")
        { }

        public static IPictureDisp GetIPictureDispFromImage(Image image)
        {
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
