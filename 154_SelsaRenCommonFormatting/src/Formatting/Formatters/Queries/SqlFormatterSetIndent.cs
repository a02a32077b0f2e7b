/*
 * Prepares the SET part of an UPDATE statement so that it lands on its own line with a
 * configurable indent. Format reacts only to nonterminals with symbol 2713 in statements the
 * options allow to be formatted, and passes their leftmost non-comment terminal as the anchor.
 * PerformIndentForSetClauseInUpdate moves the symbol-1368 child to a new line and attaches two
 * tags to it: a RelativeIndentTag applied before it and a DecrementIndentTag applied after it. The
 * tags only act later, when the indent pass processes that token.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    /// <summary>
    /// Sets the indent for the <b>SET</b> clause in <b>UPDATE</b> operator statement
    /// </summary>
    internal class SqlFormatterSetIndent : Formatter
    {
        /// <inheritdoc />
        public SqlFormatterSetIndent(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <inheritdoc />
        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (! SqlFormatterHelper.IsAllowFormatDataStatement(token, m_options))
            {
                return;
            }

            //Set indent start
            if (token.Symbol.Index == 2713)
            { 
                // The leftmost non-comment terminal serves as the anchor that the indent is
                // measured from.
                Token sqlToken = token.AsNonterminal.LeftmostTerminalNonComment;
                PerformIndentForSetClauseInUpdate(token, sqlToken);
            }
        }

        private IndentTagBase CreateBeforeIndentTag(Token updateToken)
        {
            Token token;
            Int32 shiftIndex;
            switch (m_options.QueriesPlaceSetIndentType)
            {
                case SetIndentType.AlignWithKeyword:
                    {
                        token = updateToken;
                        // Aligns past the anchor and one space; for example an anchor text
                        // "UPDATE" gives a shift of 7.
                        shiftIndex = updateToken.Text.Length + 1;
                        break;
                    }
                case SetIndentType.Fixed:
                    {
                        token = updateToken;
                        // Uses the configured fixed size relative to the anchor.
                        shiftIndex = m_options.QueriesPlaceSetFixedIndentSize;
                        break;
                    }
                default:
                    // Other settings attach no tag, so SET is only moved onto a new line.
                    return null;
            }

            if (token == null)
            {
                return null;
            }

            return new RelativeIndentTag(token, shiftIndex, m_options, IndentApplyType.Before);
        }

        private void PerformIndentForSetClauseInUpdate(Token token, Token updateToken)
        {
            // Only a direct child is searched; a deeper match is ignored.
            Token set = token.AsNonterminal.FindTokenNonRecursive(1368);
            if (set != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(set);

                IndentTagBase beforeIndentTag = CreateBeforeIndentTag(updateToken);

                if (beforeIndentTag != null)
                {
                    SqlFormatterHelper.SetIndentTag(set, beforeIndentTag);

                    // The before tag and the after tag are attached as a pair, so processing after
                    // the token follows the indent added before it.
                    IndentTagBase afterIndentTag = new DecrementIndentTag(IndentApplyType.After);
                    SqlFormatterHelper.SetIndentTag(set, afterIndentTag);
                }
            }
        }
    }
}
