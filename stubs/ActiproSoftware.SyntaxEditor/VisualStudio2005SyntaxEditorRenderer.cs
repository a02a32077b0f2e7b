// Stand-in for the Actipro SyntaxEditor renderer (not served on NuGet): holds the margin colours the forms set; the TextBox draws the text.
using ActiproSoftware.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
	public class VisualStudio2005SyntaxEditorRenderer
	{
		public SolidColorBackgroundFill LineNumberMarginBackgroundFill { get; set; }

		public bool ResetAllPropertiesOnSystemColorChange { get; set; }
	}
}
