// Stand-in for the Janus super tool tip (not served on NuGet): a WinForms ToolTip.
using System.Windows.Forms;

namespace Janus.Windows.Common
{
	public class JanusSuperTip : ToolTip
	{
		public JanusSuperTip()
		{
		}

		public JanusSuperTip(System.ComponentModel.IContainer container) : base(container)
		{
		}

		public ImageList ImageList { get; set; }
	}
}
