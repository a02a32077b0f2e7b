using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Tag indent first token of a DMS instance on a new line if other tokens
    /// in the same instance are located on the new line
    /// </summary>
    /// <remarks>
    /// 1) SELECT
    ///        AVG(OrderQty) AS avgQuantity
    ///       ,MAX(OrderQty) AS maxQuantity
    ///    FROM Sales.SalesOrderDetail
    /// Here AVG is on a new line
    /// 
    /// 2) SELECT
    ///        ModifiedDate
    ///   INTO Sales_new.SalesOrderDetail
    ///   FROM Sales.SalesOrderDetail;
    /// Here SalesOrderDetail is on a new line
    /// But DMS instance is SelectDmlInstance
    /// </remarks>
    internal class NewLineKeywordIndentTag : KeywordIndentTag
    {
        /// <summary>
        /// Chooses whether the whitespace and comments before the target are kept when it moves to
        /// a new line.
        /// </summary>
        private readonly bool m_saveGarbage;
        private readonly Token m_targetToken;

        public NewLineKeywordIndentTag(Token targetToken, int incrementedPosition,
            IndentApplyType applyType, bool saveGarbage) : base(incrementedPosition, applyType)
        {
            m_targetToken = targetToken;
            m_saveGarbage = saveGarbage;
        }

        internal override void Process(IndentData data)
        {
            // The indent is set before the shift so that the moved token picks up the new indent.
            base.Process(data);

            // The saving variant keeps the existing garbage instead of replacing it with a plain
            // line break.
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
