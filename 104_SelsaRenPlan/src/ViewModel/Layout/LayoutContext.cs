/*
 * Holds the stretch and flatten factors, an orientation flag and the minimum spacing for a layout
 * pass. The spacing comes from the truncated maximum width and height.
 */
namespace SelsaRen.Plan.ViewModel.Layout
{
	class LayoutContext
	{

		public int MIN_LAYOUT_SPACING_X { get; set; }
		public int MIN_LAYOUT_SPACING_Y { get; set; }
		public int STREATCH_FLATTEN_SCALE { get; set; }

		public double StretchFactor { get; set; }

		public double FlattenFactor { get; set; }

		public bool IsVerticalContex { get; private set; }

		public LayoutContext(double stretchFactor, double flattenFactor, double maxWidth, double maxHeight, bool isVerticalConext=false)
		{	
			STREATCH_FLATTEN_SCALE = 100;

			this.StretchFactor = stretchFactor;
			this.FlattenFactor = flattenFactor;
			this.IsVerticalContex = isVerticalConext;

			MIN_LAYOUT_SPACING_X = (int)maxWidth;
			MIN_LAYOUT_SPACING_Y = (int)maxHeight;

			// A vertical context adds 60 to the Y spacing; for example, maxHeight 40.7 truncates
			// to 40 and becomes 100.
			if (this.IsVerticalContex)
				MIN_LAYOUT_SPACING_Y += 60;
		}
	}
}
