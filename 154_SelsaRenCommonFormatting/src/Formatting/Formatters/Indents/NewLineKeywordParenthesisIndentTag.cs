using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Similar to <see cref="NewLineKeywordIndentTag"/>: if checked token is on a new line
    /// target token shift to a new line too and apply indent
    /// </summary>
    /// <remarks>
    /// FROM
    ///    (SELECT ProductID
    ///        , AVG(OrderQty) AS avgQuantity
    ///        , MAX(OrderQty) AS maxQuantity
    ///     FROM Sales.SalesOrderDetail  
    ///     GROUP BY ProductID) AS DerivedTable;
    /// Here open parenthesis token is shifted to a new line and after it applied
    /// indent due to SELECT keyword
    /// </remarks>
    internal class NewLineKeywordParenthesisIndentTag : KeywordIndentTag
    {
        /// <summary>
        /// When set, the tag does nothing unless the target's parent already spans several lines.
        /// </summary>
        private readonly bool m_checkNewLinesBetween;
        private readonly bool m_saveGarbage;
        private readonly Token m_targetToken;

        public NewLineKeywordParenthesisIndentTag(Token targetToken, int incrementedPosition,
            bool checkNewLinesBetween, IndentApplyType applyType, bool saveGarbage = false) : base(
            incrementedPosition, applyType)
        {
            m_targetToken = targetToken;
            m_saveGarbage = saveGarbage;
            m_checkNewLinesBetween = checkNewLinesBetween;
        }

        internal override void Process(IndentData data)
        {
            // Parent is read without a null check, so the target must have a parent when this flag
            // is on.
            if (m_checkNewLinesBetween && !SqlFormatterHelper.NewLineCharactersInToken(m_targetToken.Parent))
            {
                return;
            }
            // Once the check passes, the order matches the base tag: indent first, then the move
            // to a new line.
            base.Process(data);

            if (m_saveGarbage)
            {
                SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(m_targetToken);
            }
            else
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(m_targetToken);
            }
        }
    }
}
