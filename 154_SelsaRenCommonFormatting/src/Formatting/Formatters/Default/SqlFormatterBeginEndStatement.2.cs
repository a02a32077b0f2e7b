/*
 * Puts BEGIN/END keywords on their own lines and indents the blocks of IF...ELSE, BEGIN...END and
 * TRY...CATCH statements. Format dispatches on the token's symbol index, and tokens of any other
 * kind are left untouched. For block statements it finds the statement to align to and passes the
 * opening and closing terminals to SetTokenIndentTagForBeginEndKeywords, then calls
 * IndentBeginEndBlockContent for the body. For TRY/CATCH it first finds the BEGIN and END
 * terminals that precede each TRY and CATCH keyword. Options from the base formatter choose
 * between aligning with the parent, a fixed keyword offset, or a body-on-new-line offset.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// MSSQL formatter: rule that provide Begin End Statement rule implementation
    /// </summary>
    internal class SqlFormatterBeginEndStatement : Base.Formatter
    {
        /// <summary>
        /// Grammar symbol indexes compared with Symbol.Index; they must agree with the grammar's
        /// symbol table.
        /// </summary>
        private const int BEGIN_SYMBOL_INDEX = 234;
        private const int CATCH_SYMBOL_INDEX = 268;
        private const int ELSE_SYMBOL_INDEX = 665;
        private const int END_SYMBOL_INDEX = 677;
        private const int TRY_SYMBOL_INDEX = 1518;
        private const int BEGIN_END_BLOCK_SYMBOL_INDEX = 1802;
        private const int BEGIN_END_STATEMENT_SYMBOL_INDEX = 1812;
        private const int IF_ELSE_STATEMENT_SYMBOL_INDEX = 2310;
        private const int QUERY_SYMBOL_INDEX = 2478;
        private const int START_QUERY_LIST_SYMBOL_INDEX = 2484;
        private const int TRY_CATCH_STATEMENT_SYMBOL_INDEX = 2706;

        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterBeginEndStatement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Main format method of current formatter class. Applied tag is differ from token symbol.
        /// </summary>
        /// <param name="token">Token to be formatted</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, Base.FormattingContext formattingContext)
        {
            switch (token.Symbol.Index)
            {
                case IF_ELSE_STATEMENT_SYMBOL_INDEX:
                    var elseTokens = token.AsNonterminal.FindTokensNonRecursive(ELSE_SYMBOL_INDEX);
                    foreach (var elseToken in elseTokens)
                    {
                        // Each direct ELSE aligns at offset 0 with the IF...ELSE statement found
                        // as its parent, so ELSE starts in the same column as IF.
                        SqlFormatterHelper.SetIndentTag(elseToken, new RelativeIndentTag(elseToken.FindParent(IF_ELSE_STATEMENT_SYMBOL_INDEX), 0, options, IndentApplyType.Before));
                    }

                    break;

                case BEGIN_END_BLOCK_SYMBOL_INDEX:
                case BEGIN_END_STATEMENT_SYMBOL_INDEX:
                    // When no parent is found, begin is null and both keywords later receive
                    // DoNotIndent tags.
                    var begin = SqlFormatterHelper.GetParentOfBeginEndBlock(token);

                    var isBody = false;
                    if (begin != null)
                    {
                        // Symbols whose name contains "procedure" never count as a body. For any
                        // other parent, its symbol index is looked up as a bit in a BitSet built
                        // from SchemaStatements.
                        if (!begin.Symbol.ToString().Contains("procedure"))
                        {
                            isBody = new BitSet(SqlFormatterHelper.SchemaStatements).GetBit(begin.Symbol.Index);
                        }
                    }
                    

                    // The block's first and last non-comment terminals are treated as the opening
                    // and closing keywords.
                    SetTokenIndentTagForBeginEndKeywords(token.AsNonterminal.LeftmostTerminalNonComment, token.AsNonterminal.RightmostTerminalNonComment, begin, options, isBody);
                    IndentBeginEndBlockContent(token, options);
                    break;
                case TRY_CATCH_STATEMENT_SYMBOL_INDEX:
                    var tryCatchParent = SqlFormatterHelper.GetParentOfTryCatchBlock(token);
                    // Any of these that is not found stays null, and the matching
                    // SetTokenIndentTagForBeginEndKeywords call then sets nothing.
                    TerminalToken tryBegin = null;
                    TerminalToken catchBegin = null;
                    TerminalToken tryEnd = null;
                    TerminalToken catchEnd = null;
                    foreach (var terminal in token.AsNonterminal.FindTokensNonRecursive(TRY_SYMBOL_INDEX, CATCH_SYMBOL_INDEX))
                    {
                        
                        // The stored token is the terminal before TRY or CATCH, not the keyword
                        // itself. For example, in "BEGIN TRY" the BEGIN becomes tryBegin, and in
                        // "END CATCH" the END becomes catchEnd.
                        if (terminal.AsTerminal?.PreviousTerminalNonComment != null)
                        {
                            if (terminal.AsTerminal.PreviousTerminalNonComment.Symbol.Index == BEGIN_SYMBOL_INDEX)
                            {
                                if (terminal.Symbol.Index == TRY_SYMBOL_INDEX)
                                    tryBegin = terminal.AsTerminal.PreviousTerminalNonComment;
                                else if (terminal.Symbol.Index == CATCH_SYMBOL_INDEX)
                                    catchBegin = terminal.AsTerminal.PreviousTerminalNonComment;
                            }
                            else if (terminal.AsTerminal.PreviousTerminalNonComment.Symbol.Index == END_SYMBOL_INDEX)
                            {
                                if (terminal.Symbol.Index == TRY_SYMBOL_INDEX)
                                    tryEnd = terminal.AsTerminal.PreviousTerminalNonComment;
                                else if (terminal.Symbol.Index == CATCH_SYMBOL_INDEX)
                                    catchEnd = terminal.AsTerminal.PreviousTerminalNonComment;
                            }
                        }
                    }
                    // Both pairs align to the same parent, so the TRY and CATCH blocks start in
                    // the same column.
                    SetTokenIndentTagForBeginEndKeywords(tryBegin, tryEnd, tryCatchParent, options);
                    SetTokenIndentTagForBeginEndKeywords(catchBegin, catchEnd, tryCatchParent, options);
                    IndentBeginEndBlockContent(token, options);
                    break;
            }
        }

        private void IndentBeginEndBlockContent(Token beginEndBlock, FormattingOptions options)
        {
            if (beginEndBlock == null)
                return;

            var indentStartToken = beginEndBlock.AsNonterminal.LeftmostTerminalNonComment;
            // With KeywordsIndentWithinBeginEnd turned off, the block content gets 0 extra spaces.
            int indentSpaces = options.KeywordsIndentWithinBeginEnd ? options.KeywordsIndentWithinBeginEndSpaceCount : 0;

            // The query and start-query-list symbol indexes are passed to the helper as the child
            // kinds it works on.
            SqlFormatterHelper.IndentBlockContent(beginEndBlock, indentStartToken, indentSpaces, new[] { QUERY_SYMBOL_INDEX, START_QUERY_LIST_SYMBOL_INDEX }, options);
        }

        private void SetTokenIndentTagForBeginEndKeywords(Token beginKeyword, Token endKeyword, Token alignToken, FormattingOptions options, bool isBody = false)
        {
            // Both keywords are required; if only one is found, neither is moved or tagged.
            if (beginKeyword == null || endKeyword == null)
                return;

            // Both keywords go onto their own lines before their indent tags are set further down.
            SqlFormatterHelper.ShiftTokenOnNewLine(beginKeyword);
            SqlFormatterHelper.ShiftTokenOnNewLine(endKeyword);
            IndentTagBase indentForBegin;
            IndentTagBase indentForEnd;

            if (alignToken == null)
            {
                indentForBegin = new DoNotIndentTag(IndentApplyType.Before);
                indentForEnd = new DoNotIndentTag(IndentApplyType.Before);
            }
            else
            {
                // For example, with KeywordsIndentBeginEnd on and a space count of 2, BEGIN sits 2
                // columns right of the align token.
                if (options.KeywordsIndentBeginEnd)
                {
                    indentForBegin = new RelativeIndentTag(alignToken, options.KeywordsIndentBeginEndSpaceCount, options, IndentApplyType.Before);
                }
                else
                {
                    int indent = 0;
                    if (options.KeywordsIndentWithinBeginEnd && alignToken != null)
                    {
                        // Otherwise the within-block count is applied to BEGIN only when that
                        // option is on and the align token is itself a BEGIN...END or TRY...CATCH
                        // statement; in every other case the offset is 0.
                        if ((alignToken.Symbol.Index == BEGIN_END_STATEMENT_SYMBOL_INDEX || alignToken.Symbol.Index == TRY_CATCH_STATEMENT_SYMBOL_INDEX))
                        {
                            indent = options.KeywordsIndentWithinBeginEndSpaceCount;
                        }
                    }
                    indentForBegin = new RelativeIndentTag(alignToken, indent, options, IndentApplyType.Before);
                }

                // END always aligns with BEGIN at offset 0, whatever offset BEGIN itself received.
                indentForEnd = new RelativeIndentTag(beginKeyword, 0, options, IndentApplyType.Before);
            }

            // For schema-statement bodies placed on a new line, this replaces BEGIN's indent with
            // the configured size, or with 0 when the indent flag is off. END follows BEGIN
            // because its tag is relative to BEGIN.
            if (isBody && options.DefinitionsPlaceBodyOnNewLine)
                indentForBegin = new RelativeIndentTag(alignToken, options.DefinitionsPlaceBodyOnNewLineIndent ? options.DefinitionsPlaceBodyOnNewLineIndentSize : 0, options, IndentApplyType.Before);

            SqlFormatterHelper.SetIndentTag(beginKeyword, indentForBegin);
            SqlFormatterHelper.SetIndentTag(endKeyword, indentForEnd);
        }
    }
}
