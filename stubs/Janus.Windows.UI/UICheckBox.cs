// Stand-in for the Janus UI check box (not served on NuGet): a WinForms CheckBox.
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	public class UICheckBox : CheckBox
	{
		public bool ShowFocusRectangle { get; set; }
		public bool UseThemes { get; set; }
		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }
	}
}
