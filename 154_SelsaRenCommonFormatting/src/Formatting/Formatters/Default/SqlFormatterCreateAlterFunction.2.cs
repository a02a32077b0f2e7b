/*
 * Lays out CREATE/ALTER FUNCTION by walking the statement's direct children. RETURNS and the
 * function option clause start new lines. Inside a body node, BEGIN, the token after it, END,
 * RETURN and the first statement of the procedure statement list each start new lines. A BEGIN…END
 * statement child starts a new line, indented one general step from an earlier non-comment token.
 * Its parameter list is indented by a fixed five spaces from that block and split one element per
 * comma.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.ParseTable;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateAlterFunction : Formatter
    {
        public SqlFormatterCreateAlterFunction(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Terminal tokens are rejected before anything is changed; the exception carries the
            // resource message, the token and the type name suffixed with "1".
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token , GetType().Name + "1");
            }
            
            for (int counter = 0; counter < token.AsNonterminal.Tokens.Length; counter++)
            {
                var subToken = token.AsNonterminal.Tokens[counter];
                switch (subToken.Symbol.Index)
                {
                    case (int)SqlSymbols.RETURNS:
                    case  (int)SqlSymbols.NonterminalFunctionOptionClause:
                        subToken.ShiftTokenOnNewLine();
                        break;

                    // A body symbol that arrives as a terminal is skipped; only a nonterminal body
                    // has children to search.
                    case (int)SqlSymbols.TOKEN_BODY:
                        if (subToken.IsNonterminal)
                        {
                            var asBegin = subToken.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.BEGIN);

                            if (asBegin != null)
                            {
                                asBegin.ShiftTokenOnNewLine();
                                // The token right after BEGIN also starts a new line, so the
                                // block's first content never shares BEGIN's line.
                                if (asBegin.Next != null)
                                {
                                    asBegin.Next.ShiftTokenOnNewLine();
                                }
                            }

                            var asEnd = subToken.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.END);

                            if (asEnd != null)
                            {
                                asEnd.ShiftTokenOnNewLine();
                            }

                            var asReturn = subToken.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.RETURN);

                            if (asReturn != null)
                            {
                                asReturn.ShiftTokenOnNewLine();
                            }

                            // The search asks for the procedure statement and statement list
                            // symbols. Only a nonterminal result is searched one level deeper for
                            // its first statement.
                            var at1 = subToken.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalProcStatement, (int)SqlSymbols.NonterminalProcStatementList);
                            if (at1 != null && at1.IsNonterminal)
                            {
                                var at2 = at1.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalStatement);
                                if (at2 != null)
                                {
                                    at2.ShiftTokenOnNewLine();
                                }
                            }
                        }
                        break;

                    case (int)SqlSymbols.NonterminalBeginEndStatement:
                        subToken.ShiftTokenOnNewLine();

                        // The token returned by PreviousNonComment(2) is the anchor, so the
                        // block's indent follows that earlier token's column rather than the
                        // block's own start.
                        var before = subToken.PreviousNonComment(2); 
                        subToken.SetIndentTag(new RelativeIndentTag(before, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
                        subToken.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));

                        var ltrm = subToken.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalFunctionParameterList);
                        // This step is the literal 5 spaces from the block, not the configured
                        // general indent, and it is closed by the decrement after the list.
                        ltrm.SetIndentTag(new RelativeIndentTag(subToken, 5, options, IndentApplyType.Before));
                        ltrm.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));

                        if (ltrm != null)
                        {
                            ltrm.AsNonterminal.ShiftListElementByComma();
                        }
                        break;
                }
            }
        }
    }
}
