/*
 * Lays out a CREATE AGGREGATE parse node in one pass over its direct children. EXTERNAL and
 * RETURNS move onto new lines. The opening parenthesis and identifier nodes get a single leading
 * space, and each name/value pair list is formatted as an object name. Two locals carry state
 * through the loop: a flag that lets the first pair list stay on its line, and the last EXTERNAL
 * token seen, which later pair lists indent from. A pair list indents from EXTERNAL only when
 * EXTERNAL came earlier among the children.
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
    internal class SqlFormatterCreateAggregate : Formatter
    {
        internal SqlFormatterCreateAggregate(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }
        
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The node is treated as a nonterminal without checking its kind first.
            this.ProcessTokenCreateAggregate(token.AsNonterminal);
        }
        
        private void ProcessTokenCreateAggregate(NonterminalToken token)
        {
            var firstId = false;
            // Stays null until an EXTERNAL child is met, so pair lists before it get no relative
            // indent.
            Token parentExternal = null;
            
            for (var i = 0; i < token.Tokens.Length; i++)
            {
                var subToken = token.Tokens[i];

                switch (subToken.Symbol.Index)
                {
                    case (int)SqlSymbols.EXTERNAL:
                        subToken.ShiftTokenOnNewLine();
                        parentExternal = subToken;
                        break;

                    case (int)SqlSymbols.RETURNS:
                        subToken.ShiftTokenOnNewLine();
                        break;

                    case (int)SqlSymbols.LEFTPAREN:
                        subToken.PrecedingGarbage.Initialize(" ");
                        break;

                    case (int)SqlSymbols.NonterminalIdentEtc:
                        // Both the leftmost terminal and the leftmost non-comment terminal get one
                        // space, so a leading comment and the name after it are each spaced; with
                        // no comment both calls reach the same terminal.
                        subToken.AsNonterminal.LeftmostTerminal.PrecedingGarbage.Initialize(" ");
                        subToken.AsNonterminal.LeftmostTerminalNonComment.PrecedingGarbage.Initialize(" ");
                        break;

                    case (int)SqlSymbols.NonterminalNameValuePairList:
                        // The first pair list stays inline and only flips the flag; the second and
                        // later ones start new lines.
                        if (firstId)
                        {
                            subToken.ShiftTokenOnNewLine();
                            if (parentExternal != null)
                            {
                                // The relative tag before and the decrement after bracket this
                                // pair list, so the extra general indent past EXTERNAL does not
                                // carry over to later siblings.
                                subToken.SetIndentTag(new RelativeIndentTag(parentExternal,
                                    options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
                                subToken.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
                            }
                        }
                        else
                        {
                            firstId = true;
                        }

                        subToken.ProcessTokenObjectName();
                        break;
                }
            }
        }
    }
}
