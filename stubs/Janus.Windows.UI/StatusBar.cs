// Stand-in for the Janus status bar (not served on NuGet): a WinForms StatusStrip.
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
	public class UIStatusBar : StatusStrip
	{
	}
}
