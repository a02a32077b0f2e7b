using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// A marked span of a viewer's text.
    /// </summary>
    public class IndicatorRange
    {
        public IndicatorRange(Scintilla scintilla, int start, int length)
        {
            Scintilla = scintilla;
            Start = start;
            Length = length;
        }

        public Scintilla Scintilla { get; }

        public int Start { get; }

        public int Length { get; }
    }
}
