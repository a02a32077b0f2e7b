// Stand-in for the Janus rebar (not served on NuGet): a panel docked at one side of a form that holds command bars.
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UIRebar : Panel
	{
		public UICommandManager CommandManager { get; set; }
	}
}
