/*
 * Holds the spacing and scale settings that one layout pass reads. The largest node width and
 * height become the minimum X and Y spacing, truncated to int, and a vertical context adds 60 to
 * the Y spacing. The stretch and flatten factors are multiplied by STREATCH_FLATTEN_SCALE to get
 * pixel offsets.
 */
using SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout
{
    internal class LayoutContext
    {
        public LayoutContext(double stretchFactor, double flattenFactor, double maxWidth, double maxHeight, bool isVerticalConext = false)
        {
            StretchFactor = stretchFactor;
            FlattenFactor    = flattenFactor;
            IsVerticalContex = isVerticalConext;
            MIN_LAYOUT_SPACING_X = (int)maxWidth;
            MIN_LAYOUT_SPACING_Y = (int)maxHeight;

            if (IsVerticalContex)
            {
                // The vertical pass gets 60 more pixels between levels, so a height of 50 becomes
                // 110.
                MIN_LAYOUT_SPACING_Y += 60;
            }

        }
        public double FlattenFactor { get; set; }
        public bool IsVerticalContex { get; private set; }
        public int MIN_LAYOUT_SPACING_X { get; set; }
        public int MIN_LAYOUT_SPACING_Y { get; set; }
        public int STREATCH_FLATTEN_SCALE { get; set; } = 100;
        public double StretchFactor { get; set; }
    }
}
