/*
 * Prepares WHERE-like clauses for indenting: each one is moved onto its own line and gets a pair
 * of tags that set its indent relative to an anchor token. Format recognises several node kinds:
 * select-style where nodes, where clauses inside nested 1891 nodes under a 1893 node, 2406 nodes
 * aligned to a sibling keyword, and UPDATE statements. For each kind it picks the anchor tokens
 * from the parent. CreateBeforeIndentTag chooses the anchor and shift from
 * QueriesPlaceWhereIndentType. Clauses under a 2242 node that has one of the readUpdateArray
 * children only get the line break.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    /// <summary>
    /// Sets the indent for the where clause inside subquery for (SELECT/UNION/EXCEPT/INTERSECT/UPDATE) operator statements
    /// </summary>
    internal class SqlFormatterWhereIndent : Formatter
    {
        /// <summary>
        /// Direct-child symbols whose presence under a 2242 node suppresses the where indent tags.
        /// </summary>
        private static readonly Int32[] readUpdateArray = { 1213, 1543 };

        /// <inheritdoc />
        public SqlFormatterWhereIndent(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <inheritdoc />
        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (! SqlFormatterHelper.IsAllowFormatDataStatement(token, m_options))
            {
                return;
            }

            //Set indent for SELECT/UNION/EXCEPT/INTERSECT
            //'where_expression'/'where_clause' with optional 'where' keyword
            if (
                token.Symbol.Index == 2294 ||
                token.Symbol.Index == 2304 ||
                token.Symbol.Index == 2730
            )
            {
                // Both anchors come from the parent: the FROM candidate is found by FindToken,
                // while the select anchor must be a direct child.
                Token fromToken = token.Parent.FindToken(
                    new Int32[]
                        {
                            775
                        },
                    new Int32[]
                        {
                            2253
                        },
                    null);
                Token selectToken = token.Parent.FindTokenNonRecursive(1341);
                PerformIndentForWhereClauseInSelect(token, selectToken, fromToken);
            }

            //case when with EXISTS (select ...)
            if (token.Symbol.Index == 1893)
            {
                 // For this node, every nested 1891 node gets its own where handling, all sharing
                 // anchors looked up from this node's parent.
                 Token fromToken = token.Parent.FindToken(
                    new Int32[]
                        {
                            775
                        },
                     new Int32[]
                         {
                             2486,
                             2253
                         },
                     null);
                 Token selectToken = token.Parent.FindToken(
                     new Int32[]
                         {
                             1341
                         },
                     new Int32[]
                         {
                             2486
                         },
                     null);
                 var selects = token.AsNonterminal.FindTokens(
                     new Int32[]
                         {
                             1891
                         },
                     new Int32[]
                         {
                             1893,
                             1892
                         },
                     null);
                 foreach (NonterminalToken atomExistsToken in selects)
                 {
                     PerformIndentForWhereClauseInSelect(atomExistsToken, selectToken, fromToken);
                 }
            }

            if (token.Symbol.Index == 2406)
            {
                // Aligns the node exactly under the parent's 1111 child, with no extra shift;
                // without that child the node is left unchanged.
                Token keywordToken = token.Parent.FindTokenNonRecursive(1111);
                if (keywordToken != null)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(token);
                    SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(keywordToken, 0, m_options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }

            //Set indent for UPDATE
            if (token.Symbol.Index == 2709)
            {
                PerformIndentForWhereClauseInUpdate(token);
            }
        }

        private IndentTagBase CreateBeforeIndentTag(Token selectToken, Token fromToken)
        {
            Token token;
            Int32 shiftIndex;
            switch (m_options.QueriesPlaceWhereIndentType)
            {
                case WhereIndentType.AlignWithKeyword:
                    {
                        token = selectToken;
                        // A null select anchor gives shift 0, but the null check below then drops
                        // the tag anyway.
                        shiftIndex = selectToken == null ? 0 : selectToken.Text.Length + 1;
                        break;
                    }
                case WhereIndentType.AlignWithFrom:
                    {
                        token = fromToken;
                        // Aligns with the FROM anchor without any extra offset.
                        shiftIndex = 0;
                        break;
                    }
                case WhereIndentType.Fixed:
                    {
                        token = selectToken;
                        shiftIndex = m_options.QueriesPlaceWhereFixedIndentSize;
                        break;
                    }
                default:
                    return null;
            }

            // A missing anchor means no tags, but the caller has already moved the clause onto a
            // new line.
            if (token == null)
            {
                return null;
            }

            return new RelativeIndentTag(token, shiftIndex, m_options, IndentApplyType.Before);
        }

        private static Boolean IsCursorForOption(Token token)
        {
            if (token == null || token.Symbol.Index != 2242)
            {
                return false;
            }

            // Only direct children are checked, using the readUpdateArray symbols.
            Token updateToken = token.AsNonterminal.FindTokenNonRecursive(readUpdateArray);
            return updateToken != null;
        }

        private void PerformIndentForWhereClauseInSelect(Token token, Token selectToken, Token fromToken)
        {
            Token ruleWhere = token.AsNonterminal.LeftmostTerminalNonComment;
            if (ruleWhere != null)
            {
                // The line break is applied before the cursor check, so even the clauses that are
                // excluded below start on a new line.
                SqlFormatterHelper.ShiftTokenOnNewLine(ruleWhere);

                if (IsCursorForOption(token))
                {
                    return;
                }

                IndentTagBase beforeIndentTag = CreateBeforeIndentTag(selectToken, fromToken);
                if (beforeIndentTag != null)
                {
                    SqlFormatterHelper.SetIndentTag(token, beforeIndentTag);
                    IndentTagBase afterIndentTag = new DecrementIndentTag(IndentApplyType.After);
                    SqlFormatterHelper.SetIndentTag(token, afterIndentTag);
                }
            }
        }

        private void PerformIndentForWhereClauseInUpdate(Token token)
        {
            Token where = token.AsNonterminal.FindTokenNonRecursive(1591);
            if (where != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(where);

                // The anchor is the parent's direct child with symbol 1543 or 557; without it the
                // clause keeps only its new line.
                Token updateToken = token.Parent.FindTokenNonRecursive(
                    1543,
                    557
                );
                if (updateToken == null)
                {
                    return;
                }

                // Looked up among this token's direct children; it matters only under the
                // AlignWithFrom setting.
                Token fromToken = token.AsNonterminal.FindTokenNonRecursive(775);

                IndentTagBase beforeIndentTag = CreateBeforeIndentTag(updateToken, fromToken);
                if (beforeIndentTag != null)
                {
                    // Unlike the select case, the before tag goes on the WHERE token while the
                    // after tag goes on the whole statement node.
                    SqlFormatterHelper.SetIndentTag(where, beforeIndentTag);
                    IndentTagBase afterIndentTag = new DecrementIndentTag(IndentApplyType.After);
                    SqlFormatterHelper.SetIndentTag(token, afterIndentTag);
                }
            }
        }
    }
}
