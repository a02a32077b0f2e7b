// Stand-in for the Janus GridEX edit controls (not served on NuGet): the number box is a WinForms NumericUpDown over whole numbers; the appearance settings the option panels set.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public enum ButtonAppearance
	{
		Regular,
		Flat,
		FlatBorderless,
		Office2007
	}

	public enum VisualStyle
	{
		Standard,
		Office2003,
		Office2007,
		Office2010
	}

	public enum Office2007ColorScheme
	{
		Default,
		Blue,
		Black,
		Silver,
		Custom
	}
}

namespace Janus.Windows.GridEX.EditControls
{
	public class ControlStyle
	{
		public Janus.Windows.GridEX.ButtonAppearance ButtonAppearance { get; set; }
	}

	public class IntegerUpDown : NumericUpDown
	{
		public new int Value
		{
			get { return (int)base.Value; }
			set { base.Value = value; }
		}

		public new int Minimum
		{
			get { return (int)base.Minimum; }
			set { base.Minimum = value; }
		}

		public new int Maximum
		{
			get { return (int)base.Maximum; }
			set { base.Maximum = value; }
		}

		public Janus.Windows.GridEX.Office2007ColorScheme Office2007ColorScheme { get; set; }

		public Color Office2007CustomColor { get; set; }

		public Janus.Windows.GridEX.VisualStyle VisualStyle { get; set; }

		public new Janus.Windows.GridEX.BorderStyle BorderStyle { get; set; }

		public Janus.Windows.GridEX.GridEXControlStyle ControlStyle { get; } = new Janus.Windows.GridEX.GridEXControlStyle();

		public Janus.Windows.GridEX.ControlThemedAreas ControlThemedAreas { get; set; }

		public Color FlatBorderColor { get; set; }

		// Near is the reading-order start of the line: left alignment.
		public Janus.Windows.GridEX.TextAlignment TextAlignment
		{
			get { return Janus.Windows.GridEX.TextAlignment.Near; }
			set { TextAlign = HorizontalAlignment.Left; }
		}

		public void Clear()
		{
			Text = string.Empty;
		}
	}
}
