// Stand-in for the Janus command bar (not served on NuGet): a WinForms ToolStrip.
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandBar : ToolStrip, System.ComponentModel.ISupportInitialize
	{
		public UICommandManager CommandManager { get; set; }

		public string Key { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
