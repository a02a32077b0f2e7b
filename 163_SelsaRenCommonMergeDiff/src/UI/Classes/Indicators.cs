using SelsaRen.Common.MergeDiff.DifferenceReader;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// Marks the difference section that a find command moved to.
    /// </summary>
    public static class Indicators
    {
        /// <summary>
        /// Indicator that marks the current section.
        /// </summary>
        public const int CURRENT_DIFF_INDICATOR = 8;

        /// <summary>
        /// Clears the previous mark and marks the lines of the section; returns the new mark.
        /// </summary>
        public static IndicatorRange MarkDiffSection(DiffSection section, Scintilla scintilla, IndicatorRange lastMarkedRange)
        {
            if (scintilla == null || section == null)
            {
                return lastMarkedRange;
            }

            if (lastMarkedRange != null)
            {
                lastMarkedRange.Scintilla.IndicatorCurrent = CURRENT_DIFF_INDICATOR;
                lastMarkedRange.Scintilla.IndicatorClearRange(lastMarkedRange.Start, lastMarkedRange.Length);
            }

            int start = scintilla.Lines[section.StartLine].Position;
            int end = scintilla.Lines[section.EndLine].EndPosition;

            scintilla.Indicators[CURRENT_DIFF_INDICATOR].ForeColor = DiffColorCollection.Instance.CurrentDiff.Background;
            scintilla.IndicatorCurrent = CURRENT_DIFF_INDICATOR;
            scintilla.IndicatorFillRange(start, end - start);

            return new IndicatorRange(scintilla, start, end - start);
        }
    }
}
