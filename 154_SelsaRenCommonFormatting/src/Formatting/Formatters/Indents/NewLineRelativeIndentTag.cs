using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Tag indent first token of a DMS instance on a new line if other tokens in the same instance are located on the new line
    /// </summary>
    /// <remarks>
    /// SELECT
    ///        AVG(OrderQty) AS avgQuantity
    ///       ,MAX(OrderQty) AS maxQuantity
    ///    FROM Sales.SalesOrderDetail
    /// Here AVG is on a new line and it will be indented to exact position
    /// </remarks>
    internal class NewLineRelativeIndentTag : RelativeIndentTag
    {
        /// <summary>
        /// Chooses whether whitespace and comments before the target are kept when it moves.
        /// </summary>
        private readonly bool m_saveGarbage;

        /// <summary>
        /// targetToken is the token moved to a new line; commonToken is the one whose column sets
        /// the indent, and the two may differ.
        /// </summary>
        internal NewLineRelativeIndentTag(Token targetToken,
                          Token commonToken,
                          int incrementedPosition,
                          FormattingOptions options,
                          IndentApplyType applyType,
                          bool saveGarbage) :
            base(commonToken, incrementedPosition, options, applyType)
        {
            TargetToken = targetToken;
            m_saveGarbage = saveGarbage;
        }

        internal Token TargetToken { get; }

        internal override void Process(IndentData data)
        {
            // Indent is computed from commonToken before the shift, so moving the target can't
            // change the measured column.
            base.Process(data);

            if (m_saveGarbage)
            {
                SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(TargetToken);
            }
            else
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(TargetToken);
            }
        }
    }
}
