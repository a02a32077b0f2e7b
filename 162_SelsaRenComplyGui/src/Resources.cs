// Missing resources of the wizard (its .resx is not in the sources): the header image is a blank placeholder of the size shown.
using System.Drawing;

namespace SelsaRen.Comply.Gui
{
	internal class Resources
	{
		internal static Bitmap Wizard
		{
			get { return new Bitmap(32, 32); }
		}
	}
}
