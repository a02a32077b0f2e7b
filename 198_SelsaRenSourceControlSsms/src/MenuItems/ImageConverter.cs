/*
 * Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture, which turns a
 * System.Drawing image into the OLE picture interface that COM callers take.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class ImageConverter : AxHost
    {
        internal ImageConverter()
            : base("52D64AAC-29C1-CAC8-BB3A-115F0D3D77CB")
        { 
        }

        public static stdole.IPictureDisp GetIPictureDispFromImage(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
