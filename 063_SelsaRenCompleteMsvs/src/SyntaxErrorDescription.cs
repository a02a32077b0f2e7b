using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// A syntax error of 154's highlighter as 061's error list shows it: the column counted from 1, as the editor
    /// counts it (no other version has a description of this kind).
    /// </summary>
    internal sealed class SyntaxErrorDescription : BaseErrorDescription
    {
        internal SyntaxErrorDescription(SyntaxError syntaxError)
            : base(syntaxError)
        {
        }

        public override int DisplayColumn
        {
            get { return Column + 1; }
        }
    }
}
