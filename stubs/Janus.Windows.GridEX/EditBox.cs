// Stand-in for the Janus GridEX edit controls (not served on NuGet): the edit box is a WinForms TextBox.
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public enum TextAlignment
	{
		Near
	}
}

namespace Janus.Windows.GridEX.EditControls
{
	public class EditBox : TextBox
	{
		// Near is the reading-order start of the line: left alignment.
		public Janus.Windows.GridEX.TextAlignment TextAlignment
		{
			get { return Janus.Windows.GridEX.TextAlignment.Near; }
			set { TextAlign = HorizontalAlignment.Left; }
		}

		public ControlStyle ControlStyle { get; } = new ControlStyle();

		public bool ButtonEnabled { get; set; }

		public System.Drawing.Color DisabledBackColor { get; set; }

		public System.Drawing.Color DisabledForeColor { get; set; }

		public System.Drawing.Color FlatBorderColor { get; set; }
	}
}
