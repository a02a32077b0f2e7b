using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// If token is on a new line - indent to exact position of this
    /// token in the input query
    /// </summary>
    /// <remarks>
    /// INSERT INTO Sales.SalesOrderDetail 
    /// VALUES (n'43660', 1, 793, 1, 2024.9940, 0.00, 0.00, DEFAULT)
    /// For the input above, VALUES token will be indented by it exact
    /// position
    /// </remarks>
    internal class NewLineAtSamePositionIndentTag : NewLineRelativeIndentTag
    {
        /// <summary>
        /// Measures from the target itself with no offset, so it keeps the token's original column.
        /// </summary>
        internal NewLineAtSamePositionIndentTag(Token targetToken,
                                                FormattingOptions options,
                                                IndentApplyType applyType,
                                                bool saveGarbage) :
            base(targetToken, targetToken, 0, options, applyType, saveGarbage)
        {
        }

        internal override void Process(IndentData data)
        {
            // A token already on its own line keeps the current indent; its position is not
            // re-measured.
            if (SqlFormatterHelper.IsTokenOnNewLine(TargetToken, true))
            {
                // The current value is pushed again so that a later Decrement stays balanced with
                // this tag.
                IndentData.SetIndentToAlways(
                    IndentData.GetCurrentIndent(data.Indents),
                    data.Indents);
            }
            else
            {
                // Otherwise the token is measured where it stands and then shifted onto a new line
                // at that column.
                base.Process(data);
            }
        }
    }
}
