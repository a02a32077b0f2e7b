// Stand-in for the Janus command bar (not served on NuGet): a WinForms ToolStrip.
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandBar : ToolStrip
	{
		public UICommandManager CommandManager { get; set; }

		public string Key { get; set; }
	}
}
