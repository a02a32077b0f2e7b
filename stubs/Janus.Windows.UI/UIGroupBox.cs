// Stand-in for the Janus UI group box (not served on NuGet): a WinForms GroupBox.
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	public enum FrameStyle
	{
		None,
		Top,
		Frame
	}

	public class UIGroupBox : GroupBox, System.ComponentModel.ISupportInitialize
	{
		public FrameStyle FrameStyle { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
