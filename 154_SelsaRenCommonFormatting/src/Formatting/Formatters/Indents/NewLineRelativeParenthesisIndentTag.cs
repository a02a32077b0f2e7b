using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Similar to <see cref="NewLineRelativeIndentTag"/>: if checked token is on a new line
    /// targer token shift to a new line too and apply indent
    /// </summary>
    /// <remarks>
    /// FROM
    /// (SELECT ProductID   
    ///     , AVG(OrderQty) AS avgQuantity  
    ///      , MAX(OrderQty) AS maxQuantity  
    ///       FROM Sales.SalesOrderDetail  
    ///       GROUP BY ProductID) AS DerivedTable;
    /// Here open parenthesis token is shifted to a new line and after it is applied
    /// indent that will be align SELECT keyword
    /// </remarks>
    internal class NewLineRelativeParenthesisIndentTag : RelativeIndentTag
    {
        /// <summary>
        /// When set, the tag does nothing unless the target's parent already contains a line break.
        /// </summary>
        private readonly bool m_checkNewLinesBetween;
        private readonly bool m_saveGarbage;

        internal NewLineRelativeParenthesisIndentTag(Token targetToken,
                          Token commonToken,
                          int incrementedPosition,
                          bool checkNewLinesBetween,
                          FormattingOptions options,
                          IndentApplyType applyType,
                          bool saveGarbage) :
            base(commonToken, incrementedPosition, options, applyType)
        {
            m_checkNewLinesBetween = checkNewLinesBetween;
            TargetToken = targetToken;
            m_saveGarbage = saveGarbage;
        }

        internal Token TargetToken { get; }

        internal override void Process(IndentData data)
        {
            // TargetToken.Parent must not be null when the flag is on.
            if (m_checkNewLinesBetween && !SqlFormatterHelper.NewLineCharactersInToken(TargetToken.Parent))
            {
                return;
            }
            // The relative indent is measured from commonToken before the target is moved.
            base.Process(data);

            // With saveGarbage on, existing whitespace and comments stay before the moved token
            // instead of being replaced.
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
