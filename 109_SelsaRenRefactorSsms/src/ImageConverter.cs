/*
 * Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture, turning a
 * System.Drawing.Image into an OLE IPictureDisp.
 */
using System.Windows.Forms;

using stdole;

namespace SelsaRen.Refactor.Ssms
{
	internal class ImageConverter : AxHost
	{
		internal ImageConverter() : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
		{
		}
		static public IPictureDisp GetIPictureDispFromImage(System.Drawing.Image image)
		{
			return (IPictureDisp)GetIPictureDispFromPicture(image);
		}
	}
}
