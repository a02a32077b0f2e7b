/*
 * Converts a System.Drawing image into an OLE IPictureDisp by reaching the protected static helper
 * that AxHost offers only to subclasses.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Search.Msvs
{
	internal class ImageConverter : AxHost
	{
		internal ImageConverter()
			: base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
		{
		}

		public static stdole.IPictureDisp GetIPictureDispFromImage(Image image)
		{
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
		}
	}
}
