/*
 * AvalonEdit text segment that marks a span of the document with a color, an optional background
 * and a tooltip, and also records the line and column it belongs to.
 */
using ICSharpCode.AvalonEdit.Document;
using System.Windows.Media;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public sealed class TextMarker : TextSegment
    {
        public TextMarker(int startOffset, int length, int line, int column)
        {
            Line = line;
            Column = column;
            StartOffset = startOffset;
            Length = length;
        }

        public int Line { get; }

        public int Column { get; }

        /// <summary>
        /// A marker counts as an error only when its marker color is exactly Colors.Red.
        /// </summary>
        public bool IsError
        {
            get { return MarkerColor == Colors.Red; }
        }

        public Color? BackgroundColor { get; set; }

        public Color MarkerColor { get; set; }

        public string ToolTip { get; set; }
    }
}
