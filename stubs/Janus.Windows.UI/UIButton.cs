// Stand-in for the Janus UI button (not served on NuGet): a WinForms Button whose tool tip text is shown by a ToolTip.
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	public class UIButton : Button
	{
		private readonly ToolTip m_toolTip = new ToolTip();

		public string ToolTipText
		{
			get { return m_toolTip.GetToolTip(this); }
			set { m_toolTip.SetToolTip(this, value); }
		}
	}
}
