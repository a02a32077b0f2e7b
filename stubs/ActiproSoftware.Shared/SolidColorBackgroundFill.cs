// Stand-in for the Actipro shared drawing types (not served on NuGet): a background fill of one colour.
using System.Drawing;

namespace ActiproSoftware.Drawing
{
	public class SolidColorBackgroundFill
	{
		public SolidColorBackgroundFill(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
	}
}
