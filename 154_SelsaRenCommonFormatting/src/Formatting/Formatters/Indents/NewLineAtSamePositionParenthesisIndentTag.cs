using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Similar to <see cref="NewLineAtSamePositionIndentTag"/>: if checked token is on a new line
    /// target token shift to a new line too and apply indent to exact position
    /// </summary>
    /// <remarks>
    /// INSERT Sales.SalesOrderDetail 
    ///     (SalesOrderID 
    ///         , CarrierTrackingNumber 
    ///         , OrderQty 
    ///         , ProductID 
    ///         , SpecialOfferID 
    ///         , UnitPrice 
    ///         , UnitPriceDiscount 
    ///         , LineTotal 
    ///         , rowguid)
    /// VALUES (n'43660', 1, 793, 1, 2024.9940, 0.00, 0.00, DEFAULT)
    /// In this query open parenthesis is on a new line, we indent now. Indent
    /// will be applied in close parenthesis token due to VALUES token position
    /// </remarks>
    internal class NewLineAtSamePositionParenthesisIndentTag : NewLineRelativeIndentTag
    {
        /// <summary>
        /// Kept apart from the base TargetToken but set to the same token.
        /// </summary>
        private readonly bool m_checkNewLinesBetween;
        private readonly Token m_targetToken;

        internal NewLineAtSamePositionParenthesisIndentTag(Token targetToken, FormattingOptions options,
            bool checkNewLinesBetween, IndentApplyType applyType, bool saveGarbage = false) :
            base(targetToken, targetToken, 0, options, applyType, saveGarbage)
        {
            m_targetToken = targetToken;
            m_checkNewLinesBetween = checkNewLinesBetween;
        }

        internal override void Process(IndentData data)
        {
            // When the flag is on and the parent has no line break, the tag does nothing and
            // pushes no indent.
            if (m_checkNewLinesBetween &&
                !SqlFormatterHelper.NewLineCharactersInToken(m_targetToken.Parent))
            {
                return;
            }

            // The second argument to IsTokenOnNewLine is true here, as in
            // NewLineAtSamePositionIndentTag.
            if (SqlFormatterHelper.IsTokenOnNewLine(TargetToken, true))
            {
                // The same indent is pushed again so that the push count matches the other branch.
                IndentData.SetIndentToAlways(
                    IndentData.GetCurrentIndent(data.Indents),
                    data.Indents);
            }
            else
            {
                // Otherwise the target's current column is measured and the token is moved to a
                // new line there.
                base.Process(data);
            }
        }
    }
}
