// Stand-in for the Actipro SyntaxEditor highlighting styles (not served on NuGet): a style's key, name and colours, kept by the language (the TextBox draws no colours).
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
	public class HighlightingStyle
	{
		public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
		{
			Key = key;
			Name = name;
			ForeColor = foreColor;
			BackColor = backColor;
		}

		public string Key { get; private set; }

		public string Name { get; private set; }

		public Color ForeColor { get; set; }

		public Color BackColor { get; set; }
	}

	public class HighlightingStyleCollection : System.Collections.Generic.List<HighlightingStyle>
	{
	}
}
