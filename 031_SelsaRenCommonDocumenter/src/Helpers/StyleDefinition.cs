/*
 * Holds formatting settings for Aspose.Words table cells, paragraphs and fonts as plain properties
 * with no behaviour of their own. The border and bold/italic flags are nullable, so each can be
 * true, false or null, and all start as false. The paddings and FontSize start at -1, LineSpacing
 * at 1 with the Multiple rule, and CellVerticalAlignment at Top.
 */
using System.Drawing;
using Aspose.Words;
using Aspose.Words.Tables;

namespace SelsaRen.Common.Documenter.Helpers
{
    internal class StyleDefinition
    {
        // Cell border - inner, bottom, top, left, right
        public bool? InnerBorder { get; set; } = false;
        public bool? BottomBorder { get; set; } = false;
        public bool? TopBorder { get; set; } = false;
        public bool? LeftBorder { get; set; } = false;
        public bool? RightBorder { get; set; } = false;

        // Cell paddings
        public double BottomPadding { get; set; } = -1;
        public double TopPadding { get; set; } = -1;
        public double LeftPadding { get; set; } = -1;
        public double RightPadding { get; set; } = -1;

        // Cell colors
        public Color FontColor { get; set; }
        /// <summary>
        /// With no initializer, these colors start as Color.Empty.
        /// </summary>
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }

        // Cell borders
        public double BorderWidth { get; set; }

        // Cell alignments
        public ParagraphAlignment Alignment { get; set; }
        public CellVerticalAlignment CellVerticalAlignment { get; set; } = CellVerticalAlignment.Top;
        public RowAlignment TableAlignment { get; set; }

        // Font styles
        public string FontName { get; set; }
        public double FontSize { get; set; } = -1;

        public bool? IsBold { get; set; } = false;
        public bool? IsItalic { get; set; } = false;

        public Underline Underline { get; set; }

        public double LineSpacing { get; set; } = 1;
        public LineSpacingRule LineSpacingRule { get; set; } = LineSpacingRule.Multiple;
    }
}
