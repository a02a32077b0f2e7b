/*
 * Sets line breaks and indent tags for BEGIN...END blocks, TRY...CATCH blocks and the 665 tokens
 * of 2310 nodes, choosing the case by the token's grammar symbol index. For both block kinds,
 * Format finds the pair of opening and closing keyword tokens and hands each pair to
 * SetTokenIndentTagForBeginEndKeywords. That method moves both keywords onto their own lines,
 * places the opening one relative to a parent token, and aligns the closing one to the opening
 * one. IndentBeginEndBlockContent then indents the statements inside the block from its first
 * token. Formatting options decide every offset.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using System;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Formatter for BEGIN...END statement 
    /// </summary>
    internal class SqlFormatterBeginEndStatement : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options"></param>
        /// <param name="logger"></param>
        public SqlFormatterBeginEndStatement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        ///     Set indentation for BEGIN...END and TRY...CATCH blocks
        /// </summary>
        /// <param name="token"></param>
        /// <param name="formattingContext"></param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The incoming token's symbol selects the handling, and symbols not listed here are
            // left untouched.
            switch (token.Symbol.Index)
            {
                // A single TRY...CATCH node yields two keyword pairs, one for the TRY part and one
                // for the CATCH part. Both pairs are aligned to the same parent found by the
                // helper.
                case 2706:
                    //This is TRY...CATCH block
                    var tryCatchToken = SqlFormatterHelper.GetParentOfTryCatchBlock(token);
                    // Each slot stays null unless a matching keyword is found. A null in either
                    // slot of a pair makes the later call skip that pair.
                    Token beginKeyword = null;
                    Token endKeyword = null;
                    Token beginBodyKeyword = null;
                    Token endBodyKeyword = null;

                    //Set indent based on found TRY or CATCH keyword.
                    foreach (var t in token.AsNonterminal.FindTokensNonRecursive(1518, 268))
                    {
                        // The keyword just before each TRY or CATCH token decides its slot. Symbol
                        // 234 is the opening keyword and 677 the closing one, so tokens with no
                        // preceding non-comment terminal are ignored.
                        if (t.AsTerminal != null && t.AsTerminal.PreviousTerminalNonComment != null)
                        {
                            //This is BEGIN TRY or BEGIN CATCH
                            if (t.AsTerminal.PreviousTerminalNonComment.Symbol.Index == 234)
                            {
                                //This is TRY
                                if (t.Symbol.Index == 1518)
                                {
                                    // The stored token is the keyword before TRY, not TRY itself,
                                    // so the indent tag lands on that keyword.
                                    beginKeyword = t.AsTerminal.PreviousTerminalNonComment;
                                }
                                //This is CATCH
                                else if (t.Symbol.Index == 268)
                                {
                                    beginBodyKeyword = t.AsTerminal.PreviousTerminalNonComment;
                                }
                            }
                            //This is END TRY or END CATCH
                            else if (t.AsTerminal.PreviousTerminalNonComment.Symbol.Index == 677)
                            {
                                //This is TRY
                                if (t.Symbol.Index == 1518)
                                {
                                    endKeyword = t.AsTerminal.PreviousTerminalNonComment;
                                }
                                //This is CATCH
                                else if (t.Symbol.Index == 268)
                                {
                                    endBodyKeyword = t.AsTerminal.PreviousTerminalNonComment;
                                }
                            }
                        }
                    }

                    SetTokenIndentTagForBeginEndKeywords(beginKeyword, endKeyword, tryCatchToken, m_options);
                    SetTokenIndentTagForBeginEndKeywords(beginBodyKeyword, endBodyKeyword, tryCatchToken, m_options);

                    // Runs after the keyword tags, and indents the block content whether or not
                    // any keyword pair was complete.
                    IndentBeginEndBlockContent(token, m_options);
                    break;
                // Symbols 1802 and 1812 share this path. Only 1812 gets the extra within-block
                // offset later, when it is used as the align token.
                case 1802:
                case 1812:
					var beginEndTokenParentStatement = SqlFormatterHelper.GetParentOfBeginEndBlock(token);

					// Marks a statement body, so the body-on-new-line options can override the
					// opening keyword's indent.
					var isBeginEndStatementBody = false;

					// A parent whose symbol name contains "procedure" is never treated as a body.
					// Any other parent counts only when its index is set in the SchemaStatements
					// bit set.
					if (beginEndTokenParentStatement != null
					    && !beginEndTokenParentStatement.Symbol.ToString().Contains("procedure"))
						isBeginEndStatementBody =
							new BitSet(SqlFormatterHelper.SchemaStatements)
								.GetBit(beginEndTokenParentStatement.Symbol.Index);

					// The block's own leftmost and rightmost non-comment terminals serve as the
					// opening and closing keywords, aligned to the parent statement.
					SetTokenIndentTagForBeginEndKeywords(token.AsNonterminal.LeftmostTerminalNonComment,
						token.AsNonterminal.RightmostTerminalNonComment,
						beginEndTokenParentStatement,
						m_options,
						isBeginEndStatementBody);

					IndentBeginEndBlockContent(token, m_options);
					break;
                case 2310:
                    // Each 665 token directly under this node is tagged with a zero offset from
                    // the enclosing 2310 token returned by FindParent, so it starts in that
                    // token's column.
                    foreach (var keyword in token.AsNonterminal.FindTokensNonRecursive(665))
                    {
                        SqlFormatterHelper.SetIndentTag(keyword,
                            new RelativeIndentTag(keyword.FindParent(2310), 0, m_options, IndentApplyType.Before));
                    }
                    break;
            }
        }

        /// <summary>
        ///     Apply indentation to BEGIN...END block content
        /// </summary>
        /// <param name="beginEndBlock">Token that contains BEGIN and END</param>
        /// <param name="options">Command batch formatting options</param>
        private void IndentBeginEndBlockContent(Token beginEndBlock, FormattingOptions options)
        {
            // A null block is skipped, because the next line dereferences it.
            if (beginEndBlock == null)
                return;

            var firstToken = beginEndBlock.AsNonterminal.LeftmostTerminalNonComment;
            // Content is offset from the block's first token by the within-block space count only
            // when that option is on. For example, a count of 4 puts the inner statements 4 spaces
            // past the opening keyword, and with the option off they share its column. Tokens of
            // symbols 2478 and 2484 are passed to the helper as the content to indent.
            var offsetFromBeginKeyword = options.KeywordsIndentWithinBeginEnd
                ? options.KeywordsIndentWithinBeginEndSpaceCount
                : 0;
            //Start indentation from first token inside the BEGIN..END block
            SqlFormatterHelper.IndentBlockContent(beginEndBlock, firstToken, offsetFromBeginKeyword, new[] {
                2478,
                2484
            }, options);
        }

        /// <summary>
        ///     Set indent tag for begin and end tokens
        /// </summary>
        /// <param name="beginKeyword">Begin token</param>
        /// <param name="endKeyword">End token</param>
        /// <param name="alignToken">Token used for the alignment in the indents</param>
        /// <param name="options">Formatting options</param>
        /// <param name="isBody">Is statement body</param>
        private void SetTokenIndentTagForBeginEndKeywords(Token beginKeyword, Token endKeyword,
            Token alignToken, FormattingOptions options, bool isBody = false)
        {
            // Both keywords are required; a half-found pair is left unformatted.
            if (beginKeyword == null || endKeyword == null)
                return;

            // Both keywords are forced onto new lines before tagging, so their Before indents
            // position a line start.
            SqlFormatterHelper.ShiftTokenOnNewLine(beginKeyword);
            SqlFormatterHelper.ShiftTokenOnNewLine(endKeyword);

            IndentTagBase beginBeginToken;
            IndentTagBase endIndentTag;

            // With no parent to align to, neither keyword is indented.
            if (alignToken == null)
            {
                beginBeginToken = new DoNotIndentTag(IndentApplyType.Before);
                endIndentTag = new DoNotIndentTag(IndentApplyType.Before);
            }
            else
            {
                // An explicit BEGIN/END indent option wins and offsets the opening keyword from
                // the align token by its own space count.
                if (options.KeywordsIndentBeginEnd)
                {
                    beginBeginToken = new RelativeIndentTag(alignToken, options.KeywordsIndentBeginEndSpaceCount,
                        options, IndentApplyType.Before);
                }
                else
                {
                    // Without that option, the within-block offset applies only when the align
                    // token itself has symbol 1812 or 2706. Otherwise the opening keyword sits in
                    // the align token's column.
                    var indent = 0;
                    if (options.KeywordsIndentWithinBeginEnd
                        && (alignToken.Symbol.Index == 1812 || alignToken.Symbol.Index == 2706))
                        indent = options.KeywordsIndentWithinBeginEndSpaceCount;

                    beginBeginToken = new RelativeIndentTag(alignToken, indent, options, IndentApplyType.Before);
                }

                // The closing keyword always gets offset 0 from the opening keyword, so the two
                // share a column whichever branch was taken above.
                endIndentTag = new RelativeIndentTag(beginKeyword, 0, options, IndentApplyType.Before);
            }

            //If body on new line
            if (isBody && options.DefinitionsPlaceBodyOnNewLine)
            {
                // For a statement body with body-on-new-line enabled, this replaces the opening
                // keyword's tag. The offset is the configured size, or 0 when body indenting is
                // off; the closing keyword's tag is not changed.
                beginBeginToken = new RelativeIndentTag(alignToken,
                    options.DefinitionsPlaceBodyOnNewLineIndent
                        ? options.DefinitionsPlaceBodyOnNewLineIndentSize
                        : 0,
                    options,
                    IndentApplyType.Before);
            }

            // Tags are attached only after every override above has been decided.
            SqlFormatterHelper.SetIndentTag(beginKeyword, beginBeginToken);
            SqlFormatterHelper.SetIndentTag(endKeyword, endIndentTag);
        }
    }
}
