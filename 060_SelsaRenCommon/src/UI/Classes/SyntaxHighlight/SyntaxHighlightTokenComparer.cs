/*
 * Orders syntax highlight tokens by their start offset, so plain-text gaps can be filled between
 * them in sequence.
 */
namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    using DevExpress.XtraRichEdit.API.Native;
    using System.Collections.Generic;

    public class SyntaxHighlightTokenComparer : IComparer<SyntaxHighlightToken>
    {
        public int Compare(SyntaxHighlightToken x, SyntaxHighlightToken y)
        {
            // The sign of the difference orders by start, and tokens with equal starts compare as
            // zero.
            return x.Start - y.Start;
        }
    }
}
