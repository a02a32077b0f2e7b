using System.Drawing;
using System.Windows.Forms;
using stdole;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    // AxHost is an abstract class requiring constructor arguments
    // but we don't need them, so we simply pass a bogus string
    internal class ImageConverter : AxHost
    {
        internal ImageConverter() : base("52D64AAC-29C1-CAC8-BB3A-115F0D3D77CB")
        {
        }

        /// <summary>
        /// Converts a managed image into the COM picture that command bar buttons accept for their
        /// Picture property.
        /// </summary>
        public static IPictureDisp GetIPictureDispFromImage(Image image)
        {
            return (IPictureDisp) GetIPictureDispFromPicture(image);
        }
    }
}
