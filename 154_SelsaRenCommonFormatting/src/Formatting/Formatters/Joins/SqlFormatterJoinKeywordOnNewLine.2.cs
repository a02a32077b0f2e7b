/*
 * For a join token that passes SqlFormatterHelper.IsAllowFormatJoinStatement, finds its first join
 * operator, calls ShiftTokenOnNewLine on it, and gives it a RelativeIndentTag anchored to a token
 * chosen by options.JoinsJoinKeywordAlignment. The method changes nothing if any of these holds:
 * the token has no TABLE_SOURCE child, that child has a TABLE_WITH_HINTS child, the terminal
 * before the table source is in SqlFormatterHelper.JoinTypes, or no anchor or join operator is
 * found.
 */
using System;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    internal class SqlFormatterJoinKeywordOnNewLine : Formatter
    {
        public SqlFormatterJoinKeywordOnNewLine(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {            
        }
        
        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, options))
            {
                return;
            }

            Token tableExpression = token.AsNonterminal.FindTokenNonRecursive((int) SqlParsersEnums.Token.TABLE_SOURCE);

            if (tableExpression == null)
            {
                return;
            }
            // in case of SqlParsersEnums.Token.TABLE_WITH_HINTS
            if(tableExpression.AsNonterminal.FindTokenNonRecursive((int)SqlParsersEnums.Token.TABLE_WITH_HINTS) != null)
            {
                return;
            }

            // if THREE_WAY_JOIN
            if (SqlFormatterHelper.JoinTypes.GetBit(tableExpression.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment.Symbol.Index))
            {
                return;
            }

            Token joinKeyword = SqlFormatterHelper.FindFirstJoinOperator(token);

            Token indentToken = null;
            switch (options.JoinsJoinKeywordAlignment)
            {
                // The FROM_CLAUSE ancestor is tried first and UPDATE_STATEMENT is the fallback, so
                // joins in an UPDATE ... FROM still align with FROM.
                case JoinKeywordAlignment.AlignWithKeyword:
                    indentToken = token.FindParent((int)SqlParsersEnums.Token.FROM_CLAUSE);
                    if(indentToken == null)
                    {
                        indentToken = token.FindParent((int)SqlParsersEnums.Token.UPDATE_STATEMENT);
                    }
                    break;
                case JoinKeywordAlignment.AlignWithTable:
                    // This repeats the search from above on the same token, so it returns the
                    // already checked, non-null table source; any other alignment value leaves
                    // indentToken null and returns below.
                    indentToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlParsersEnums.Token.TABLE_SOURCE);
                    break;                
            }

            if (indentToken == null || joinKeyword == null)
            {
                return;
            }
            // set indent
            int joinKeywordFixedSize = options.JoinsPlaceJoinKeywordIndent ? options.JoinsPlaceJoinKeywordFixedIndentSize : 0; 
            // The offset is JoinsPlaceJoinKeywordFixedIndentSize only when
            // JoinsPlaceJoinKeywordIndent is set, else 0; e.g. a size of 4 places the keyword 4
            // past the anchor, and 0 aligns it exactly.
            SqlFormatterHelper.ShiftTokenOnNewLine(joinKeyword);
            SqlFormatterHelper.SetIndentTag(joinKeyword,
                                          new RelativeIndentTag(indentToken, joinKeywordFixedSize,
                                                                options, IndentApplyType.Before));                        
        }        
    }
}
