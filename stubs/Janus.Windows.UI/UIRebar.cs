// Stand-in for the Janus rebar (not served on NuGet): a panel docked at one side of a form that holds command bars.
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UIRebar : Panel, System.ComponentModel.ISupportInitialize
	{
		public UICommandManager CommandManager { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
