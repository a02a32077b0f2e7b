using System.Drawing;
using System.Windows.Forms;
using stdole;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    /// <summary>
    /// Handles converting <see cref="Image"/>s to <see cref="IPictureDisp"/>.
    /// </summary>
    /// <remarks>
    /// This class is derived form <see cref="AxHost"/> just for the purpose of gaining access to to methods 
    /// for conversion. 
    /// </remarks>
    internal class ImageConverter : AxHost
    {
        /// <summary>Internal constructor to prevent creation of this class.</summary>
        internal ImageConverter() : base("52D64AAC-29C1-CAC8-BB3A-115F0D3D77CB") { }

        /// <summary>
        /// Converts an <see cref="Image"/> to an <see cref="IPictureDisp"/>.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> to convert.</param>
        public static IPictureDisp GetIPictureDispFromImage(Image image)
        {
            // GetIPictureDispFromPicture is a protected static member of AxHost, so it can only be
            // reached from a derived class. The result is cast so it can be assigned to a command
            // bar button picture.
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
