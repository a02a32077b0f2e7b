// Stand-in for the Janus UI group box (not served on NuGet): a WinForms GroupBox.
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	public class UIGroupBox : GroupBox
	{
	}
}
